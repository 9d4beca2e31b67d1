/*
 * Lets the player get past this obstacle while crouched. A ForwardCollider that stays in the
 * trigger while the player is crouched and grounded sets crouchObstacle and makes this collider a
 * trigger.
 */
using UnityEngine;

public class CrouchObject : MonoBehaviour {
	FirstPersonController FPC;
	
	// Use this for initialization
	void Start () {
		FPC = GameObject.Find("Player").GetComponent<FirstPersonController>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerStay(Collider col)
	{		
		if (col.gameObject.tag == "ForwardCollider" && FPC.CharCrouch == true && FPC.CharGrounded == true)
		{
			FPC.crouchObstacle = true;
			collider.isTrigger = true;
		}
	}
	void OnTriggerExit(Collider col)
	{		
		Debug.Log (col.gameObject.tag);
		// The collider turns solid again when the player leaves, or when the forward collider
		// leaves while the player's collider no longer overlaps this one.
		if (col.gameObject.tag == "Player" || (col.gameObject.tag == "ForwardCollider" && !collider.bounds.Intersects(FPC.collider.bounds)))
		{
			Debug.Log ("crouchObjExit");
			FPC.crouchObstacle = false;
			collider.isTrigger = false;
		}
	}
}
