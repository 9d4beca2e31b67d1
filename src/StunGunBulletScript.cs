/*
 * A stun projectile that lives at most deathtimer seconds. A solid hit on an object tagged as an
 * enemy, shield or swordsman calls Stun on its StunnedScript and removes the bullet. Trigger hits
 * with those tags do the same, and other triggers pass through.
 */
using UnityEngine;

public class StunGunBulletScript : MonoBehaviour {
	
	
	public GameObject Sparks;
	private GameObject SparksObj;
	public float deathtimer = 4.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		deathtimer -= Time.deltaTime;
		if(deathtimer <= 0)
		{
			Destroy(gameObject);
		}
	}
	
	//Check for collisions
	void OnCollisionEnter(Collision col)
	{
		//If this object collides with an enemy bullet spawn sparks
		if(col.gameObject.tag == "EnemyBullet")
		{
			SparksObj = Instantiate(Sparks,transform.position,transform.rotation) as GameObject;
		}
		
		//Check for collisions targeting certain objects to not destroy them
		if(col.gameObject.tag == "Bullet" || col.gameObject.tag == "EnemyBullet" || col.gameObject.name == "BulletDetection" || col.gameObject.tag == "Sword")
		{
		  // Don't do anything
		}
		else
		{
			if(col.gameObject.tag == "Enemy" || col.gameObject.tag == "Shield" || col.gameObject.tag == "EnemySwordman")
			{
				StunnedScript stun = col.gameObject.GetComponent<StunnedScript>();
				// A tagged target without a StunnedScript is not stunned, but the bullet is still
				// destroyed.
				if (stun != null) stun.Stun();
			}
			
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		//If this object hits an enemy stun it and destroy this bullet
		if(col.gameObject.tag == "Enemy" || col.gameObject.tag == "Shield" || col.gameObject.tag == "EnemySwordman")
		{
			StunnedScript stun = col.gameObject.GetComponent<StunnedScript>();
			if (stun != null) stun.Stun();
			
			Destroy(gameObject);
		}
	}
}
