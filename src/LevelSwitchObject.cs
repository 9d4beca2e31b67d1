/*
 * Lever interactable. CheckOne and CheckTwo report whether it is up or down, and ResultOne and
 * ResultTwo pull it down or up. Each pull sets the MovingDown or MovingUp animator flag and plays
 * the lever sound, plus the trap sound when isTrap is set. ResultThree and ResultFour toggle the
 * InteractableObject's word visibility.
 */
using UnityEngine;

public class LevelSwitchObject : BaseInteractableObject {


	public AudioClip LeverSound;
	public AudioClip TrapSound;
	public bool isTrap = false;
	Animator anim;
	[SerializeField]
	bool isDown = true;
	
	int animState_idle = Animator.StringToHash("Base Layer.Idle");

	void Start () {
		anim = GetComponent<Animator>();
		// A lever that starts down runs PullDown, so its sounds also play at start.
		if (isDown){
			PullDown();
		}
	}
	void LateUpdate()
	{
		// Clears both movement flags whenever layer 0 is in the Idle state, so a flag set by a
		// pull lasts only until the animator reaches Idle.
		if(anim.GetCurrentAnimatorStateInfo(0).nameHash == animState_idle)
		{
			anim.SetBool ("MovingUp", false);
			anim.SetBool ("MovingDown", false);
		}
	}
	void ActivateSwitch()
	{
	}
	private bool getIsDown()
	{
		return isDown;
	}
	private void PullDown()
	{
		Debug.Log ("PullDown");
		isDown = true;
		anim.SetBool ("MovingUp", false);
		anim.SetBool ("MovingDown", true);
		AudioSource.PlayClipAtPoint(LeverSound,transform.position);
		if (isTrap){
			AudioSource.PlayClipAtPoint(TrapSound,transform.position);
		}
	}
	private void PullUp()
	{
		Debug.Log ("PullUp");
		isDown = false;
		anim.SetBool ("MovingDown", false);
		anim.SetBool ("MovingUp", true);
		AudioSource.PlayClipAtPoint(LeverSound,transform.position);
	}
	
	public override bool CheckOne()
	{
		Debug.Log ("isUp?");
		return !getIsDown();
	}
	
	public override bool CheckTwo()
	{
		Debug.Log ("isDown?");
		return getIsDown();
	}
	
	public override void ResultOne()
	{
		PullDown();
	}
	
	public override void ResultTwo()
	{
		PullUp ();
	}
	
	public override void ResultThree()
	{
		Debug.Log ("ResultThree");
		
		GetComponent<InteractableObject>().setWordVisible(false);
	}
	public override void ResultFour()
	{
		Debug.Log ("ResultFour");
		
		GetComponent<InteractableObject>().setWordVisible(true);
	}
}
