using UnityEngine;

public class LightToggleScript : MonoBehaviour {
	Light mylight;
	void Start () {
		mylight = GetComponentInChildren<Light>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
