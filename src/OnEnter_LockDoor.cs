/*
 * Traps the player in a room. On the first player entry, each listed door is force-closed and
 * locked. From then on, Update watches the player's health, and once it drops to zero or below,
 * ReleaseLockdown unlocks the doors and re-arms the trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnEnter_LockDoor : TrapScript {
	public List<GameObject> Door_ToBeLocked;
	GameObject player;
	HealthScript player_hs;
	
	private bool updateCheckHealth = false;
	private bool updateCheckCollision = true;
	
	// Use this for initialization
	void Start () {
		foreach (GameObject g in Door_ToBeLocked)
		{
		}
		player_hs = GameObject.Find("Player").GetComponent<HealthScript>();
		updateCheckHealth = false;
		updateCheckCollision = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(updateCheckHealth && player_hs.health <= 0 )
		{
			ReleaseLockdown();
		}
	}

	public override void ReleaseLockdown()
	{
		foreach (GameObject g in Door_ToBeLocked)
		{
			g.GetComponent<DoorScript>().ResultFour();
		}
		updateCheckHealth = false;
		updateCheckCollision = true;
	}
	void OnTriggerEnter(Collider col)
	{
		if (updateCheckCollision && col.tag == "Player")
		{
			foreach (GameObject g in Door_ToBeLocked)
			{
				// Closes each door even if it is still animating, then locks it.
				g.GetComponent<DoorScript>().ResultSix();
				g.GetComponent<DoorScript>().ResultThree();
			}
			updateCheckHealth = true;
			updateCheckCollision = false;
		}
	}
}
