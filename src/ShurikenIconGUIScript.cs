/*
 * One of the five throwing-star icons, ShurikenIcon1 to ShurikenIcon5: the icon shows while the
 * star count reaches the number in its name, and pops when a pickup finds the count full.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GUIPopUpAndDown))]
public class ShurikenIconGUIScript : MonoBehaviour {

	private int number;

	void Awake () {
		number = int.Parse(name.Substring(name.Length - 1));
	}

	public void UpdateShuriken(int count)
	{
		GetComponent<Image>().enabled = count >= number;
	}

	public void playPopEffect()
	{
		GetComponent<GUIPopUpAndDown>().StartToPop();
	}
}
