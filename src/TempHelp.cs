/*
 * Shows or hides this object's renderer, starting hidden; each press of Escape flips its
 * visibility.
 */
using UnityEngine;

public class TempHelp : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		gameObject.renderer.enabled = false;
	
	}
	
	// Update is called once per frame
	void Update () 
	{

		// GetKeyDown is true only on the frame the key goes down, so holding Escape toggles just
		// once.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!gameObject.renderer.enabled) {
				gameObject.renderer.enabled = true;
			} else {
				gameObject.renderer.enabled = false;
			}
			
		}
	
	}
}
