/*
 * At start, caches this object's Animator and the SwitchScript on switch_prefab, alongside hashes
 * of the base layer's Open and Idle state names.
 */
using UnityEngine;

public class DoorSwitchScript : MonoBehaviour {
	
	public GameObject switch_prefab;
	
	Animator anim;
	int animState_OpenDoor = Animator.StringToHash("Base Layer.Open");
	int animState_Idle = Animator.StringToHash("Base Layer.Idle");
	
	SwitchScript switchScript;
	
	void Start () {
		anim = GetComponent<Animator>();
		switchScript = switch_prefab.GetComponent<SwitchScript>();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
