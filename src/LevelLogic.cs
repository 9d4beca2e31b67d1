/*
 * Keeps the level's score on the GameMode object: the time since the level began, the gold picked
 * up and the enemies stunned.
 */
using UnityEngine;

public class LevelLogic : MonoBehaviour {

	public int Gold;
	public int Stuns;

	private float startTime;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
	}

	// Whole seconds since the level began.
	public int GetTimer()
	{
		return (int)(Time.time - startTime);
	}

	public void AddGold()
	{
		Gold++;
	}

	public void AddStun()
	{
		Stuns++;
	}
}
