/*
 * Destroys any object tagged EnemyBullet or Bullet that enters this trigger. When this object is
 * tagged Enemy and the entering object is on layer 8, it also flags its Patrol component as hit.
 */
using UnityEngine;

public class DestroyBulletsOnTriggerEnter : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "EnemyBullet")
		{
			Destroy (col.gameObject);
			Debug.LogWarning("!!");
		}
		if (col.gameObject.tag == "Bullet")
		{
			Destroy (col.gameObject);
			Debug.LogWarning("!");
		}
		if (col.gameObject.layer == 8 && gameObject.tag == "Enemy")
		{
			Patrol pat = GetComponent<Patrol>();
			// Objects without a Patrol component are skipped.
			if (pat != null)   
			{
				Debug.Log("WTF");
				pat.hit = true;
			}
		}
	}
}
