/*
 * ResultOne fires a bullet one unit ahead of the trap, adds a TrapBullet component to it and plays
 * HitSound. It then pushes the bullet with an impulse of bulletSpeed, either along the trap's
 * forward axis or toward the player's position when aimTowardPlayer is set.
 */
using UnityEngine;

public class ProjectileTrap : BaseInteractableObject {
	
	[SerializeField]
	GameObject bullet;
	[SerializeField]
	float bulletSpeed;
	[SerializeField]
	private bool aimTowardPlayer;
	private GameObject playerObj;

	public AudioClip HitSound;

	// Use this for initialization
	void Start () {
		playerObj = GameObject.Find("Player");
	}

	public void Shoot(){
		GameObject bu = (GameObject)Instantiate(bullet,transform.position + (transform.forward), transform.rotation);
		bu.AddComponent<TrapBullet>();
		AudioSource.PlayClipAtPoint(HitSound,bu.transform.position);
		Vector3 fwdDir;
		if (!aimTowardPlayer)
			fwdDir = transform.forward;
		else
			fwdDir = Vector3.Normalize(playerObj.transform.position - transform.position);
		bu.transform.forward = fwdDir;
		bu.rigidbody.AddForce(fwdDir*bulletSpeed,ForceMode.Impulse);
	}

	public override void ResultOne()
	{
		Shoot();
	}
}
