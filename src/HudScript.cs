using UnityEngine;

public class HudScript : MonoBehaviour {

// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
//runes
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			guiText.text = "DAMAGE Effect";
		}

		if (Input.GetKeyDown (KeyCode.Alpha2))
		{
			guiText.text = "STICKY Effect";
		}

		if (Input.GetKeyDown (KeyCode.Alpha3))
		{
			guiText.text = "STUN Effect";
		}

	}
}
