/*
 * On an enemy bullet, set up by Start2 right after Patrol makes it. Hitting the player it takes
 * the gunner's damage and shows the damage indicators; hitting a player who blocks in front it is
 * deflected: the block succeeds and the bullet becomes the player's, flying to where the player
 * aims, and hurts the enemy it hits. Any solid hit ends it.
 */
using UnityEngine;

public class DamageOnCollide : MonoBehaviour {

	public float damage;
	public float deflectDamage;
	public bool deflected = false;

	private GameObject player;

	public void Start2()
	{
		GameParameters parames = GameObject.Find("GameMode").GetComponent<GameParameters>();
		damage = parames.GunnerDamage;
		deflectDamage = parames.GunnerDeflectDamage;
		player = GameObject.Find("Player");
	}

	void OnCollisionEnter(Collision col)
	{
		if (!Hit(col.gameObject))
			Destroy(gameObject);
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "Enemy" || col.gameObject.tag == "EnemySwordman")
			Hit(col.gameObject);
	}

	// Returns true when the bullet was deflected and flies on.
	bool Hit(GameObject other)
	{
		if (!deflected && other.tag == "Player")
		{
			Vector3 toBullet = transform.position - player.transform.position;
			if (player.GetComponent<FirstPersonController>().CharBlock && Vector3.Dot(player.transform.forward, toBullet) > 0)
			{
				Deflect();
				return true;
			}
			player.GetComponent<HealthScript>().HealthDec(damage);
			Vector3 indicatorDir = player.transform.InverseTransformPoint(transform.position);
			GameObject.Find(indicatorDir.x > 0 ? "Right Indicator" : "Left Indicator").GetComponent<IndicatorLogic>().ShowIndicator();
			GameObject.Find(indicatorDir.z > 0 ? "Top Indicator" : "Bottom Indicator").GetComponent<IndicatorLogic>().ShowIndicator();
			Destroy(gameObject);
		}
		else if (deflected && (other.tag == "Enemy" || other.tag == "EnemySwordman"))
		{
			HealthScript hs = other.GetComponent<HealthScript>();
			if (hs != null)
				hs.HealthDec(deflectDamage);
			FindChildWithMesh fcm = other.GetComponent<FindChildWithMesh>();
			if (fcm != null)
				fcm.FindChildAndDamage(FindChildWithMesh.DamageType.Bullet);
			Destroy(gameObject);
		}
		return false;
	}

	void Deflect()
	{
		deflected = true;
		tag = "Bullet";
		GameObject.Find("NinjaRH").GetComponent<PlayerAnimation>().playerBlockSuccess = true;
		Vector3 target = player.GetComponent<PlayerReflectScript>().rayhitposition;
		rigidbody.velocity = (target - transform.position).normalized * rigidbody.velocity.magnitude;
		transform.forward = rigidbody.velocity;
	}
}
