/*
 * Keeps the sound volume that the main menu's option page shows and changes, from 0 to 1, and
 * applies it to the listener.
 */
using UnityEngine;

public class SaveManagerScript : MonoBehaviour {

	public float volume = 1.0f;

	// Use this for initialization
	void Start () {
		AudioListener.volume = volume;
	}
}
