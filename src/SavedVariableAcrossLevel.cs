/*
 * Keeps the volume across level loads and applies it to the listener, so that the pause menu's
 * volume steps are heard.
 */
using UnityEngine;

public class SavedVariableAcrossLevel : MonoBehaviour {

	public float Vol = 1.0f;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	void Update () {
		AudioListener.volume = Vol;
	}
}
