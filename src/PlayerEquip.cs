/*
 * Holds five public on/off flags for the player's gear; Start and Update do nothing.
 */
using UnityEngine;

public class PlayerEquip : MonoBehaviour {

	// Is it on or off?
	public bool Sticky;
	public bool Stun;
	public bool Split;
	public bool Slippery;
	public bool Bouncy;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
