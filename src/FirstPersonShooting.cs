/*
 * Turns mouse input into block, slash and throwing-star actions, and runs the death camera. Update
 * sets flags on the PlayerAnimation found on NinjaRH and takes a star from PlayerStats when a
 * throw starts. Shoot aims each projectile at the point PlayerReflectScript last hit. DeadCam
 * spawns a ragdoll with its own camera and hands the canvas to it, then WaitAndDestroy counts down
 * until the body goes and the canvas returns to the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstPersonShooting : MonoBehaviour {
	
	public GameObject bullet_prefab;
	public GameObject test_prefab;	
	public float bulletSpeed = 50.0f;
	private float bulletoffsetright;
	private Rigidbody[] childRigidBodies;
	/// <summary>
	/// Seconds left in the death sequence; WaitAndDestroy counts it down and sets it back to 5 when
	/// the body is removed.
	/// </summary>
	private float delay = 5.0f;
	
	
	// Sound stuff
	public AudioClip DieSound;
	public AudioClip ShootSound;
	
	// Hack
	private bool Hack_Unlimited_Shuriken;
	
	PlayerReflectScript PRS;
	GameObject Deadbody;
	GameObject canvasobj;
	
	void Start () 
	{
		Screen.lockCursor = true;
		PRS = gameObject.GetComponent<PlayerReflectScript>();
	}
	
	public void Shuriken_Hack()
	{
		Hack_Unlimited_Shuriken = true;
	}
	
	public void Shoot()
	{
		Camera cam = Camera.main;
		Vector3 ROffset = cam.transform.TransformDirection(-0.1f,-0.2f,0);
		GameObject bullet = Instantiate(bullet_prefab,cam.transform.position + ROffset, transform.rotation) as GameObject;
		
		Vector3 dir = PRS.rayhitposition - bullet.transform.position;
		dir.Normalize();
		
		Physics.IgnoreCollision(bullet.collider,collider);
		bullet.transform.rotation = cam.transform.rotation;
		bullet.rigidbody.AddForce(dir * bulletSpeed,ForceMode.Impulse); // notice impulse
	}
	
	void Update () 
	{
		GameObject swordHand = GameObject.Find("NinjaRH");
		
		PlayerAnimation swordAnim = swordHand.GetComponent<PlayerAnimation>();
		
		// Fire1 is checked first, so if both buttons are held while neither flag is set, block is
		// set and the Fire2 check then sees it and skips the attack.
		if (Input.GetButton("Fire1") && (!swordAnim.playerAttack))
		{
			swordAnim.playerBlock = true;
		}
		
		
		if(Input.GetButton("Fire2") && (!swordAnim.playerBlock))
		{
			swordAnim.playerAttack = true;
		}
		
		
		// Shurikens
		
		
		if(Input.GetButtonDown("Fire3"))
		{
			if(gameObject.GetComponent<PlayerStats>().PlayerShurinken > 0 || Hack_Unlimited_Shuriken)
			{
				if(!gameObject.GetComponentInChildren<PlayerAnimation>().playerShoot)
				{
					// The sound plays only while health is above zero, but the throw flag and the
					// star cost still apply.
					if(gameObject.GetComponent<HealthScript>().health > 0)
					{
						AudioSource.PlayClipAtPoint(ShootSound,gameObject.transform.position);
					}
					
					gameObject.GetComponentInChildren<PlayerAnimation>().playerShoot = true;
					if(!Hack_Unlimited_Shuriken)
					{
						gameObject.GetComponent<PlayerStats>().DecShuriken(1);
					}
				}
			}
		}
		
	}
	
	
	
	public void AddChildRigidBodiesForce(Vector3 force)
	{
		if (childRigidBodies != null)
		{
			foreach (Rigidbody childRigidBody in childRigidBodies)
			{
				childRigidBody.AddForce(force);
			}
		}
	}
	
	
	bool WaitAndDestroy()
	{
		 if (delay >= 0.0f)
		 {
			// With delay starting at 5, each call subtracts the frame time; the fade starts once
			// delay reaches 3, about 2 seconds in, and the body goes at about 5 seconds, the only
			// call that returns true.
			delay -= Time.deltaTime;
	        if ( delay <= 3.0f )
	        {
				GameObject.Find("GUI Fade").GetComponent<Fade>().FadeIn();
			}
			return false;
		 }
		 else
		 {
			 delay = 5.0f;
			 Destroy(Deadbody);
			 GameObject popupcanvas = GameObject.Find("Canvas");
			 CanvasUI temp = popupcanvas.GetComponent<CanvasUI>();
			 temp.ChangeCamera(Camera.main);
			 temp.ChangeDist(0.4f);
			 
			 return true;
		 }
	}

	public bool DeadCam()
	{		
		
		// Setup runs only on the first call after a death, since Deadbody stays set until
		// WaitAndDestroy destroys it; the body spawns 1.5 back and 0.5 down along world axes, the
		// player moves to the origin, and the limbs are pushed back along the view.
		if(test_prefab && !Deadbody)
		{
			Vector3 extravec3 = new Vector3(0,0.5f,1.5f);
			Deadbody = Instantiate(test_prefab,transform.position - extravec3,transform.rotation) as GameObject;
			childRigidBodies = Deadbody.GetComponentsInChildren<Rigidbody>();
			Camera playercam = Camera.main;
			Camera deadcam = Deadbody.GetComponentInChildren<Camera>();
			GameObject popupcanvas = GameObject.Find("Canvas");
			CanvasUI temp = popupcanvas.GetComponent<CanvasUI>();
			temp.ChangeCamera(deadcam);
			GameObject pl = GameObject.Find("Player");
			pl.transform.position = new Vector3(0,0,0);
			AddChildRigidBodiesForce(playercam.transform.forward * -100.0f);
			AudioSource.PlayClipAtPoint(DieSound,playercam.transform.position);
		}
		
		if(Deadbody)
		{
			return WaitAndDestroy();
		}
		else
		{
			return false;
		}

	}
}
