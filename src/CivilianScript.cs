using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CivilianScript : MonoBehaviour {
	
	public enum CivilianType
	{
		Stationary,
		Patrol
	};
	
	private enum State
	{
		Normal,
		Normal_to_Scared,
		Scared,
		Scared_to_Normal,
		Saved,
		Killed
	};
	
	private enum MoveState
	{
		Stationary,
		Walk,
		Run
	};

	public enum ScaredState
	{
		Stunned,
        Hide
	};
	
	public enum SavedType
	{
		Activate,
		TaskBased
	};
	
	private State currState;
	private Vector3 StartPoint;
	public Vector3 EndPoint;
	private Vector3 dest;	
	public CivilianType CivType;
	public float WalkSpeed = 1;
	public float RunSpeed = 2;
	public float TurnModifier = 1;
	public float DetectionRadius = 1;
	private float closeEnough = 1.0f;
	private float turnEnough = 0.5f;
	public float ScareDuration = 2;
	public Vector3 EscapePoint;
	public ScaredState scaredState;
	public Vector3 HidingPoint;
	private MoveState currMoveState;
	public bool allowSaved = true;
	private float timer;
	public SavedType savedType;
	
	// Use this for initialization
	void Start ()
	{
		StartPoint = transform.position;
		EndPoint.y = transform.position.y;
		if (CivType == CivilianType.Stationary)
		{
            currMoveState = MoveState.Stationary;
		}
		else //Patrol
		{
			currMoveState = MoveState.Walk;
			transform.position = StartPoint;
			dest = EndPoint;
			transform.LookAt(dest);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		Debug.DrawLine(transform.position, transform.position + transform.forward * 10.0f, Color.green);

		if (currState == State.Normal)
		{
			Update_NormalState();
		}
		else if (currState == State.Normal_to_Scared)
		{
			Update_Normal_to_ScaredState();
		}
		else if (currState == State.Scared)
		{
			Update_ScaredState();
		}
		else if (currState == State.Scared_to_Normal)
		{
			Update_Scared_to_NormalState();
		}
		else if (currState == State.Saved)
		{
			Update_SavedState();
		}
		else if (currState == State.Killed)
		{
			Update_KillState();
		}
		
		
		//- Transition Check from Normal to Scared State
		if (currState == State.Normal && DetectEnemyAroundMe() || 
			currState == State.Scared_to_Normal && DetectEnemyAroundMe())
		{
			currState = State.Normal_to_Scared;
			if (scaredState == ScaredState.Hide)
			{
				currMoveState = MoveState.Run;
			}
			else
			{
				currMoveState = MoveState.Stationary;
			}
		}
		//- Transition from Normal_to_Scared to Scared State
		if (currState == State.Normal_to_Scared && RunToHidingSpot())
		{
			currMoveState = MoveState.Stationary;
			currState = State.Scared;
		}
		//- Transition Check from Scared to Scared_To_Normal State
		if (currState == State.Scared && TimePassedAndEnemyNotAround())
		{
			currMoveState = MoveState.Walk;
			currState = State.Scared_to_Normal;
		}
		//- Transition from Scared_to_Normal to Normal State
		if (currState == State.Scared_to_Normal && ReturnBackToStartingPosition())
		{
			currState = State.Normal;
			if (CivType == CivilianType.Stationary)
			{
				currMoveState = MoveState.Stationary;
			}
			else //Patrol
			{
				currMoveState = MoveState.Walk;
			}
		}
		
		
		if (allowSaved && SaveConditions())
		{
			currMoveState = MoveState.Run;
			currState = State.Saved;
		}
		
				
		//- Killed State (Manually Call through script)
		if (Conditional_Killed())
		{
			currState = State.Killed;
		}
	}
	
	/// <summary>
	/// Turns the and move toward the destination.
	/// </summary>
	/// <returns><c>true</c>, if destination is reached, <c>false</c> otherwise.</returns>
	/// <param name="destination">Destination.</param>
	private bool MoveTowards(Vector3 destination)
	{
		//Check if the thing is looking towards the destination already
		if (Vector3.Angle(transform.forward, destination-transform.position) <= turnEnough)
		{
			float speed = WalkSpeed;
			if (currMoveState == MoveState.Run)
			{
				speed = RunSpeed;
			}
			else if (currMoveState == MoveState.Stationary)
			{
				speed = 0;
				Debug.Log("CivilianScript: WARNING! MoveToward Called with movestate Stationary");
			}
			
			//Move Towards destination.
			Vector3 dir = (destination-transform.position);
			dir = Vector3.Normalize(dir);
			CharacterController controller = GetComponent<CharacterController>();
			float distance = Vector3.Distance(transform.position, destination);
			if (distance <= closeEnough)
			{
				return true; //Close enough
			}
			controller.Move(dir*speed*Time.deltaTime);
		}
		else
		{
			//Keep Turning toward that direction.
			Vector3 dest = Vector3.RotateTowards(transform.forward, destination-transform.position,
			                                     TurnModifier*WalkSpeed*Time.deltaTime,0.00f);
			transform.rotation = Quaternion.LookRotation(dest);
		}
		return false; //Destination hasn't been reached.
	}
	
	/// <summary>
	/// Check if any enemy exist within defined radius.
	/// </summary>
	/// <returns><c>true</c>, if enemy around me was detected, <c>false</c> otherwise.</returns>
	private bool DetectEnemyAroundMe()
	{
		Collider[] hits = Physics.OverlapSphere(transform.position, DetectionRadius);
		foreach (Collider hit in hits)
		{
			if (hit.gameObject.tag == "Enemy")
			{
				return true; //Enemy detected
			}
		}
		return false; //No Enemy detected
	}
	
	private bool RunToHidingSpot()
	{
        if (scaredState == ScaredState.Stunned)
        {
            return true;
        }
		else if (MoveTowards(HidingPoint))
		{
			return true;
		}
		return false;
	}
	
	private bool TimePassedAndEnemyNotAround()
	{
		if (timer >= ScareDuration)
		{
			timer = 0;
			if (!DetectEnemyAroundMe())
			{
				return true;
			}
		}
		return false;
	}
	
	private bool ReturnBackToStartingPosition()
	{
		return MoveTowards(StartPoint);
	}
	
	private bool SaveConditions()
	{
		if (savedType == SavedType.Activate)
		{
			// Need to check if activated!
            ActivateObject ao = GetComponent<ActivateObject>();
			if (ao.getActivated())
			{
				return true;
			}
		}
		return false;
	}
	
	private bool Conditional_Killed()
	{
		//Legacy code..
		//Not in use
		return false;
	}
	
	// STATES
	
	private void Update_NormalState()
	{
		if (CivType == CivilianType.Stationary)
		{
			//Don't do anything as you are stationary.
		}
		else if (MoveTowards(dest))
		{
			if (dest == StartPoint)
			{
				dest = EndPoint;
			}
			else
			{
				dest = StartPoint;
			}
		}
		
	}
	
	private void Update_Normal_to_ScaredState()
	{
		//Do nothing, wait for Sequence to bring me to scared state.
	}
	
	private void Update_ScaredState()
	{
		timer += Time.deltaTime;
	}
	
	private void Update_Scared_to_NormalState()
	{
		//Wait for Sequence to bring back into Normal State.
	}
	
	private void Update_SavedState()
	{
		if (MoveTowards(EscapePoint))
		{
			Destroy(this.gameObject);
		}
		
	}
	
	private void Update_KillState()
	{
	}
	
	public void AllowedToSave()
	{
		allowSaved = true;
	}

    
}
