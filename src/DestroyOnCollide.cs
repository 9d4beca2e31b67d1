/*
 * On the boss's second-attack nodes: the node is destroyed when the player's sword or a thrown
 * star hits it.
 */
using UnityEngine;

public class DestroyOnCollide : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		Hit(col.gameObject);
	}

	void OnCollisionEnter(Collision col)
	{
		Hit(col.gameObject);
	}

	void Hit(GameObject other)
	{
		if (other.tag == "Sword" || other.tag == "Bullet")
			Destroy(gameObject);
	}
}
