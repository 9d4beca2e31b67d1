/*
 * Turns the boss's flags, set by BossLogic and BossStateMachine, into Animator parameters each
 * frame, as EnemyAnimation does for enemies. The one-shot flags (the slashes and the energy
 * explosion) clear once their animation has played.
 */
using UnityEngine;

public class BossAnimation : MonoBehaviour {

	protected Animator anim;

	public bool charging_energy = false;
	public bool explode_energy = false;
	public bool left_slash = false;
	public bool right_slash = false;
	public bool flying_clockwise = false;

	// Use this for initialization
	void Start () {
		anim = GetComponentInChildren<Animator>();
	}

	public void SetChargingEnergy(bool bol) { charging_energy = bol; }
	public void SetExplodeEnergy(bool bol) { explode_energy = bol; }
	public void SetLeftSlash(bool bol) { left_slash = bol; }
	public void SetRightSlash(bool bol) { right_slash = bol; }
	public void SetFlyingClockWise(bool bol) { flying_clockwise = bol; }

	// Update is called once per frame
	void Update () {
		explode_energy = explode_energy && !Played("ExplodeEnergy");
		left_slash = left_slash && !Played("LeftSlash");
		right_slash = right_slash && !Played("RightSlash");

		anim.SetBool("ChargingEnergy", charging_energy);
		anim.SetBool("ExplodeEnergy", explode_energy);
		anim.SetBool("LeftSlash", left_slash);
		anim.SetBool("RightSlash", right_slash);
		anim.SetBool("FlyingClockWise", flying_clockwise);
	}

	bool Played(string state)
	{
		AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
		return info.IsName(state) && info.normalizedTime >= 1.0f;
	}
}
