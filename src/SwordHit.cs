/*
 * Applies sword damage when the blade's trigger touches something during a slash. A hit counts
 * only while the NinjaRH animator's base layer is in Slash1 to Slash4. Only one enemy hit counts
 * per swing: isHit is set on the first and cleared when the animator reaches AttackEnd. Hits from
 * behind kill outright, front hits deal damage, and a struck enemy with a DetectionScript is
 * alerted.
 */
using UnityEngine;

public class SwordHit : MonoBehaviour {

	
	public GameObject sparks;
	public AudioClip BackStabSound;
	public AudioClip HitEnemySound;
	public AudioClip HitShieldSound;

	public int damage = 1;
	private Animator anim;
	
	private bool isHit;
	
	
	// Use this for initialization
	void Start () {
		GameParameters GP = GameObject.Find("GameMode").GetComponent<GameParameters>();
		// Damage is the player's final damage from GameParameters, truncated to an int: 2.7
		// becomes 2.
		damage = (int)GP.playerDamage;
		anim = GameObject.Find("NinjaRH").GetComponent<Animator>();
		isHit = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("AttackEnd"))
		{
			isHit = false;
		}
	}
	
	
	void OnTriggerEnter (Collider col)
	{
		
		if( anim.GetCurrentAnimatorStateInfo(0).IsName("Slash1") || 
			anim.GetCurrentAnimatorStateInfo(0).IsName("Slash2") || 
			anim.GetCurrentAnimatorStateInfo(0).IsName("Slash3") || 
			anim.GetCurrentAnimatorStateInfo(0).IsName("Slash4"))
		{
			if(!isHit)
			{
				
				if(col.gameObject.tag == "Enemy" || col.gameObject.tag == "Shield" || col.gameObject.tag == "EnemySwordman")
				{
					
					HealthScript temp = col.gameObject.GetComponent<HealthScript>();
					
					// Sparks and isHit apply even when the target has no HealthScript.
					if(sparks)
						Instantiate(sparks, transform.position, col.transform.rotation);
					
					isHit = true;
					
					if(temp != null)
					{
						if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "EnemySwordman")
						{
							
							Vector3 dirToTarget = col.gameObject.transform.position - transform.position;
							// The dot product is positive when the target faces away from the
							// blade, so the hit comes from behind. A target at (0,0,1) facing +z,
							// with the blade at the origin, gives a dot of 1. The object named
							// Boss never takes this branch.
							if (Vector3.Dot(dirToTarget.normalized, col.gameObject.transform.forward) > 0.0f && col.gameObject.name != "Boss")
							{
								AudioSource.PlayClipAtPoint(BackStabSound, transform.position, 0.5f);
								temp.HealthDec(9999);
								col.gameObject.GetComponent<FindChildWithMesh>().FindChildAndDamage(FindChildWithMesh.DamageType.Sword);
							}
							else
							{
								// A front hit on Boss during Pattern2 returns here, skipping
								// damage, sound and the alert below.
								if (col.gameObject.name == "Boss" && col.gameObject.GetComponent<BossStateMachine>().state == BossStates.Pattern2)
								    return ;
								AudioSource.PlayClipAtPoint(HitEnemySound, transform.position);							  
								temp.HealthDec(damage);
								col.gameObject.GetComponent<FindChildWithMesh>().FindChildAndDamage(FindChildWithMesh.DamageType.Sword);							  
							}
						}
						else if (col.gameObject.tag == "Shield")
						{
							Vector3 dirToTarget = col.gameObject.transform.position - transform.position;
							if (Vector3.Dot(dirToTarget.normalized, col.gameObject.transform.forward) > 0.0f)
							{								
								AudioSource.PlayClipAtPoint(BackStabSound, transform.position, 0.5f);
								temp.HealthDec(9999);
								col.gameObject.GetComponent<FindChildWithMesh>().FindChildAndDamage(FindChildWithMesh.DamageType.Sword);							  
							}
							else
							{
								// A front hit on a shield only plays the sound and deals no
								// damage.
								AudioSource.PlayClipAtPoint(HitShieldSound, transform.position);															  
							}
						}
					}
					
					DetectionScript ds = col.gameObject.GetComponent<DetectionScript>();
					
					if (ds != null)
					{
						if (!ds.alerted)
							ds.GoIntoAlertState();
					}
					
					
				}
				else if(col.gameObject.GetComponent<DestructableScript>())
				{
					// Destructibles do not set isHit, so several can be hit in one swing.
					col.gameObject.GetComponent<DestructableScript>().KenaHit();
					HealthScript temp = col.gameObject.GetComponent<HealthScript>();
					if(temp != null)
					{						
						temp.HealthDec (damage);
					}
				}
			}
		}
	}
}
