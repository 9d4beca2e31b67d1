/*
 * Moves the player through its CharacterController: walking from the Horizontal and Vertical axes,
 * turning from Mouse X, running on Run while stamina lasts, jumping on Jump while grounded,
 * crouching on Crouch (kept while crouchObstacle), and slow time on SlowTime while stamina lasts.
 * The Char flags tell the cameras and animations what the player does. On Activate it pushes a
 * crate in front and activates an ActivateObject in reach.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class FirstPersonController : MonoBehaviour {

	public float WalkSpeed = 4.0f;
	public float RunSpeed = 8.0f;
	public float CrouchSpeed = 2.0f;
	public float JumpSpeed = 6.0f;
	public float Gravity = 15.0f;
	public float MouseSensitivity = 2.0f;
	public float ActivateReach = 2.5f;

	public float RunStamina = 100.0f;
	public float MaxStamina = 100.0f;
	public float RunCost = 20.0f;
	public float SlowTimeCost = 25.0f;
	public float StaminaRefill = 10.0f;
	public float MaxBlockHoldTime = 2.0f;
	// Divides the camera's vertical look for smoothing.
	public float speedDivisor = 4.0f;
	// The frame time the player moves by: real time while time is slowed.
	public float CharacterDelta;

	public bool CharMove;
	public bool CharRun;
	public bool CharJump;
	public bool CharCrouch;
	public bool CharGrounded;
	public bool CharBlock;
	public bool SlowTime;
	public bool crouchObstacle;

	private CharacterController controller;
	private PlayerGUI gui;
	private HealthScript hs;
	private SlowTime slow;
	private float standHeight;
	private float verticalSpeed;
	private float blockHeldTime;
	private bool stopped;
	// Set when stamina runs out while the button is held; cleared when it is let go.
	private bool runSpent;
	private bool slowSpent;

	// Use this for initialization
	void Start () {
		controller = GetComponent<CharacterController>();
		gui = GetComponent<PlayerGUI>();
		hs = GetComponent<HealthScript>();
		slow = GetComponent<SlowTime>();
		standHeight = controller.height;
	}

	public bool isMaxHoldTime()
	{
		return blockHeldTime > MaxBlockHoldTime;
	}

	public bool isDeflect()
	{
		return CharBlock;
	}

	public void StopPlayerMovement()
	{
		stopped = true;
	}

	public void ResumePlayerMovement()
	{
		stopped = false;
	}

	// Update is called once per frame
	void Update () {
		if ((gui != null && gui.GetPauseGame()) || (hs != null && hs.health <= 0))
		{
			CharMove = CharRun = false;
			return;
		}
		slowSpent = Input.GetButton("SlowTime") && (slowSpent || RunStamina <= 0.0f);
		SlowTime = Input.GetButton("SlowTime") && !slowSpent;
		if (slow != null)
			slow.SetSlowTime(SlowTime);
		CharacterDelta = SlowTime ? Time.unscaledDeltaTime : Time.deltaTime;
		blockHeldTime = CharBlock ? blockHeldTime + CharacterDelta : 0.0f;

		// A stopped player is held where it is, out of reach of gravity too, so the boss can carry it.
		if (stopped)
		{
			CharMove = CharRun = false;
			return;
		}
		transform.Rotate(0, Input.GetAxis("Mouse X") * MouseSensitivity, 0);
		Vector3 move = transform.right * Input.GetAxis("Horizontal") + transform.forward * Input.GetAxis("Vertical");
		if (move.magnitude > 1.0f)
			move.Normalize();
		CharMove = move.magnitude > 0.0f;

		CharCrouch = Input.GetButton("Crouch") || (CharCrouch && crouchObstacle);
		controller.height = CharCrouch ? standHeight / 2.0f : standHeight;

		runSpent = Input.GetButton("Run") && (runSpent || RunStamina <= 0.0f);
		CharRun = CharMove && !CharCrouch && Input.GetButton("Run") && !runSpent;
		if (CharRun || SlowTime)
			RunStamina = Mathf.Max(RunStamina - (CharRun ? RunCost : 0.0f) * CharacterDelta - (SlowTime ? SlowTimeCost : 0.0f) * Time.unscaledDeltaTime, 0.0f);
		else
			RunStamina = Mathf.Min(RunStamina + StaminaRefill * CharacterDelta, MaxStamina);

		if (CharGrounded && Input.GetButtonDown("Jump"))
		{
			verticalSpeed = JumpSpeed;
			CharJump = true;
		}
		verticalSpeed -= Gravity * CharacterDelta;

		float speed = CharCrouch ? CrouchSpeed : (CharRun ? RunSpeed : WalkSpeed);
		controller.Move((move * speed + Vector3.up * verticalSpeed) * CharacterDelta);
		CharGrounded = controller.isGrounded;
		if (CharGrounded && verticalSpeed < 0.0f)
		{
			verticalSpeed = 0.0f;
			CharJump = false;
		}

		ActivateInFront();
	}

	// Pushes a crate in front, and shows and activates an ActivateObject in reach.
	void ActivateInFront()
	{
		RaycastHit hit;
		if (!Physics.Raycast(transform.position, transform.forward, out hit, ActivateReach))
			return;
		CrateScript crate = hit.collider.GetComponent<CrateScript>();
		if (crate != null && Input.GetButtonDown("Activate"))
			crate.PushDir(transform.forward);
		ActivateObject activate = hit.collider.GetComponent<ActivateObject>();
		if (activate != null)
		{
			activate.DisplayActivateText();
			if (Input.GetButtonDown("Activate"))
			{
				activate.activated = true;
				activate.UpdateAffectedObject();
			}
		}
	}
}
