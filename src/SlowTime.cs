/*
 * Drives Time.timeScale for the player's slow motion: while slowTime is set it ramps down to 0.1,
 * a hit forces a brief 0.01 slowdown, and otherwise, while PGUI.GameState is 1, it ramps back up
 * to 1.
 */
using UnityEngine;

public class SlowTime : MonoBehaviour {
	public bool slowHitTime;
	public bool slowTime;
	public float TimeScale = .05f;
	public float HitSlowLength = 5;
	private PlayerGUI PGUI;
	private float HitSlowLengthTimer;

	// Use this for initialization
	void Start () {
		slowHitTime = false;
		HitSlowLengthTimer = HitSlowLength;
		PGUI = gameObject.GetComponent<PlayerGUI>();
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (slowTime)
		{
			if (Time.timeScale > 0.1f)
			{
				Time.timeScale -= TimeScale;
				// fixedDeltaTime follows timeScale so physics steps as often per game second; at a
				// timeScale of 0.5 it is 0.01.
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
			}
			else
			{
				Time.timeScale = 0.1f;
			}
		}
		else if (slowHitTime)
		{
			Time.timeScale = 0.01f;
			GameObject.Find ("NinjaRH").GetComponent<Animator>().updateMode = AnimatorUpdateMode.Normal;
				
			internalTimerStart();
		}//End of slowHitTime
		else if (!slowTime && !slowHitTime && PGUI.GameState == 1)
		{
			if (Time.timeScale < 1)
			{
				Time.timeScale += TimeScale;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;

				
			}
			else if (Time.timeScale > 1)
			{
				Time.timeScale = 1;
				GameObject.Find ("NinjaRH").GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
			}
			
		}
	}//End of Update
	
	public void SetHitSlowTime()
	{
		// A hit slowdown starts only from full speed, not during an existing slowdown.
		if (Time.timeScale == 1)
		{
			slowHitTime = true;
		}
		else
		{
			slowHitTime = false;
		}
	}
	
	public void SetSlowTime(bool bol)
	{
		slowTime = bol;
	}
	
	private void internalTimerStart()
	{
		if (HitSlowLengthTimer >= 0)
		{
			// deltaTime is scaled, so at timeScale 0.01 multiplying by 100 counts roughly real
			// seconds; a HitSlowLength of 5 lasts about 5 s.
			HitSlowLengthTimer -= Time.deltaTime * 100;
		}
		else
		{
			HitSlowLengthTimer = HitSlowLength;
			slowHitTime = false;
		}
	}

}
