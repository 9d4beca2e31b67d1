/*
 * Drives one door leaf. OpenDoor and CloseDoor set the child Animator's Open flag, toggle the
 * child BoxCollider and switch grid collision through ModifyGrid. The open and closed queries read
 * layer 0's current state name, so they depend on states named Opened and Closed rather than on
 * the open field.
 */
using UnityEngine;

public class Door_Single_Script : MonoBehaviour {

	bool open = false;
	public void OpenDoor()
	{
		open = true;
		GetComponentInChildren<Animator>().SetBool("Open", true);
		GetComponentInChildren<BoxCollider>().enabled = false;
		GetComponentInChildren<ModifyGrid>().TurnOffCollision();
	}
	public void CloseDoor()
	{
		open = false;
		GetComponentInChildren<Animator>().SetBool("Open", false);
		GetComponentInChildren<BoxCollider>().enabled = true;
		GetComponentInChildren<ModifyGrid>().TurnOnCollision();
	}
	public bool isDoorOpen()
	{
		return (GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Opened"));
	}
	public bool isDoorClosed()
	{
		return (GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Closed"));
	}
}
