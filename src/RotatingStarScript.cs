/*
 * The stars that circle a stunned enemy: Enable shows them and spins them, Disable hides them.
 * The stars are the renderers of the children; the object's own renderer is left to StunnedScript.
 */
using UnityEngine;

public class RotatingStarScript : MonoBehaviour {

	public float spinSpeed = 180.0f;

	private bool spinning = false;

	public void Enable()
	{
		spinning = true;
		ShowStars(true);
	}

	public void Disable()
	{
		spinning = false;
		ShowStars(false);
	}

	void ShowStars(bool show)
	{
		foreach (Renderer star in GetComponentsInChildren<Renderer>())
			if (star != renderer)
				star.enabled = show;
	}

	// Update is called once per frame
	void Update () {
		if (spinning)
			transform.Rotate(0, spinSpeed * Time.deltaTime, 0);
	}
}
