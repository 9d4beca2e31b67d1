/*
 * The stars that circle a stunned enemy: Enable shows them and spins them, Disable hides them.
 */
using UnityEngine;

public class RotatingStarScript : MonoBehaviour {

	public float spinSpeed = 180.0f;

	private bool spinning = false;

	public void Enable()
	{
		spinning = true;
		renderer.enabled = true;
	}

	public void Disable()
	{
		spinning = false;
		renderer.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		if (spinning)
			transform.Rotate(0, spinSpeed * Time.deltaTime, 0);
	}
}
