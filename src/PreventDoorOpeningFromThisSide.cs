/*
 * While the player stands in this trigger, the first DoorScript under this object's root is marked
 * locked; leaving the trigger unlocks it.
 */
using UnityEngine;

public class PreventDoorOpeningFromThisSide : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{		
		if (col.tag == "Player")
		{
			transform.root.gameObject.GetComponentInChildren<DoorScript>().isLocked = true;
		}
	}
	void OnTriggerExit(Collider col)
	{		
		if (col.tag == "Player")
		{
			transform.root.gameObject.GetComponentInChildren<DoorScript>().isLocked = false;
		}
	}
}
