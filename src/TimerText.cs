/*
 * Shows the level timer from the LevelLogic on the GameMode object on a UI Text, with a timed
 * fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerText : MonoBehaviour {

	
	public float fadeawaytimer = 0.5f;

	private Text displaytext;
	private float timer;
	private bool Show = false;
	private LevelLogic lvl;

	// Use this for initialization
	void Start () 
	{

		displaytext = GetComponent<Text> ();
		// A GameMode object with a LevelLogic must exist when Start runs.
		lvl = GameObject.Find ("GameMode").GetComponent<LevelLogic> ();

	}

	/// <summary>
	/// Fades the label in over 0.05 s and starts a countdown of fadeawaytimer seconds; when it runs
	/// out, Update calls OffText.
	/// </summary>
	public void DisplayText(string text)
	{

		displaytext.text = text;
		Show = true;
		timer = fadeawaytimer;
		displaytext.CrossFadeAlpha (1f, 0.05f, false);
	}

	public void OffText()
	{
		displaytext.CrossFadeAlpha (0f, 0.5f, false);
		Show = false;

	}

	// Update is called once per frame
	void Update () 
	{

		if (Show) 
		{
			timer -= Time.deltaTime;

			if (timer <= 0)
			{
				OffText();
			}
		}

		// Rewritten every frame, replacing any text given to DisplayText.
		displaytext.text = "Timer: " + lvl.GetTimer().ToString() + " sec.";
	
	}

}
