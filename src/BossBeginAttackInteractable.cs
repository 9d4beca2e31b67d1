using UnityEngine;

public class BossBeginAttackInteractable : BaseInteractableObject {

	// Use this for initialization
	void Start () 
	{
	
	}

	private void startAttack()
	{
		GetComponent<BossStateMachine>().BeginAttacks();
	}
	/// <summary>
	/// Activate the first result
	/// </summary>
	public override void ResultOne()
	{
		startAttack();
	}
	
}
