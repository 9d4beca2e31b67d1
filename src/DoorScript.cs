/*
 * Runs a door made of one or more Door_Single_Script children through the BaseInteractableObject
 * checks and results. CheckOne to CheckFour report open, closed, locked and unlocked. The results
 * open, close, lock, unlock, show the locked message or force a close. Open and closed states are
 * read from the first child's animator, while open and close commands go to every child. Start
 * needs a scene object named Notification Text that has a NotificationText component.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoorScript : BaseInteractableObject {

	public bool isLocked = false;
	
	[SerializeField]
	private bool openDoor = false;
	[SerializeField]
	private AudioClip OpenSound;
	[SerializeField]
	private AudioClip LockSound;
	[SerializeField]
	private AudioClip UnlockSound;
	[SerializeField]
	private GameObject lock1;
	[SerializeField]
	private GameObject lock2;
	
	private Animator anim;	
	private GameObject ActivateObjectText;
	private ActivateObject activateScript;
	private NotificationText displaytext;

	public List<Vector3> pathFinding_list;
	ModifyGrid mg;

	void Start () {
		if (isLocked){
			
			lock1.SetActive (true);
			lock2.SetActive (true);
		}
		// Doors flagged open start opened without playing OpenSound.
		if (openDoor){
			Door_Single_Script[] doors = GetComponentsInChildren<Door_Single_Script>();
			foreach ( Door_Single_Script script in doors ) {
				script.OpenDoor();
			}
		}
		mg = GetComponent<ModifyGrid>();
		ActivateObjectText = GameObject.Find("Notification Text");
		displaytext = ActivateObjectText.GetComponent<NotificationText>();
	}

	void Update () {
	
	}

	public void Activated () {
		Debug.LogWarning("Out Dated! Disabled");
	}
	public void LockDown () {
		Debug.LogWarning("Out Dated!");
	}
	public void ReleaseLockDown () {
		Debug.LogWarning("Out Dated!");
	}
	private bool isOpen()
	{
		// Only the first Door_Single_Script child is asked, so a pair of leaves is judged by one
		// of them.
		return GetComponentInChildren<Door_Single_Script>().isDoorOpen();
	}
	private bool isClosed()
	{
		
		return GetComponentInChildren<Door_Single_Script>().isDoorClosed();
	}
	private void OpenDoor(bool forced)
	{
		// A non-forced open does nothing unless the animator is already in its Closed state, so a
		// door that is still animating ignores the request.
		if (isClosed () || forced == true){
			Door_Single_Script[] doors = GetComponentsInChildren<Door_Single_Script>();
			foreach ( Door_Single_Script script in doors ) {
				script.OpenDoor();
			}		
			AudioSource.PlayClipAtPoint(OpenSound, transform.position);
		}
	}
	private void CloseDoor(bool forced)
	{
		if (isOpen() || forced == true){
			Door_Single_Script[] doors = GetComponentsInChildren<Door_Single_Script>();
			foreach ( Door_Single_Script script in doors ) {
				script.CloseDoor();
			}		
			// Closing also plays OpenSound.
			AudioSource.PlayClipAtPoint(OpenSound, transform.position);
		}
	}
	private void LockDoor()
	{
		lock1.SetActive(true);
		lock2.SetActive(true);
		isLocked = true;
		AudioSource.PlayClipAtPoint(LockSound, transform.position);
	}
	
	private void UnlockDoor()
	{
		lock1.SetActive(false);
		lock2.SetActive(false);
		isLocked = false;
		AudioSource.PlayClipAtPoint(UnlockSound, transform.position);
	}

	public override bool CheckOne()
	{
		return isOpen ();
	}

	public override bool CheckTwo()
	{
		return isClosed();
	}
	
	public override bool CheckThree()
	{
		return isLocked;
	}
	
	public override bool CheckFour()
	{
		return !isLocked;
	}
	
	public override void ResultOne()
	{
		OpenDoor(false);
	}
	
	public override void ResultTwo()
	{
		CloseDoor (false);
	}
	
	public override void ResultThree()
	{
		LockDoor ();
	}
	
	public override void ResultFour()
	{
		UnlockDoor ();
	}
	
	public override void ResultFive()
	{
		displaytext.DisplayTextPriority("The Door is Locked");
	}
	public override void ResultSix()
	{
		// The forced close skips the isOpen check, so it also closes a door that is still
		// animating.
		CloseDoor(true);
	}

	
}
