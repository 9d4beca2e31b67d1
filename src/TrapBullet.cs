/*
 * Added by ProjectileTrap to each bullet it shoots: the bullet hurts the player it hits and goes
 * on hitting anything solid.
 */
using UnityEngine;

public class TrapBullet : MonoBehaviour {

	public int damage = 10;

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Player")
		{
			col.gameObject.GetComponent<HealthScript>().HealthDec(damage);
		}
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			col.gameObject.GetComponent<HealthScript>().HealthDec(damage);
			Destroy(gameObject);
		}
	}
}
