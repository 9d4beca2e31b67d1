/*
 * Shows notifications on a UI Text, in TimerText's manner: a line fades in, stays for
 * fadeawaytimer seconds and fades out. A priority line is not replaced by plain lines until it
 * has gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationText : MonoBehaviour {

	public float fadeawaytimer = 1.0f;

	private Text displaytext;
	private float timer;
	private bool priority = false;

	// Use this for initialization
	void Awake () {
		displaytext = GetComponent<Text> ();
	}

	public void DisplayText(string text)
	{
		if (priority && timer > 0)
			return;
		Show(text);
	}

	public void DisplayTextPriority(string text)
	{
		Show(text);
		priority = true;
	}

	void Show(string text)
	{
		displaytext.text = text;
		priority = false;
		timer = fadeawaytimer;
		displaytext.CrossFadeAlpha (1f, 0.05f, false);
	}

	// Update is called once per frame
	void Update () {
		if (timer > 0)
		{
			timer -= Time.deltaTime;
			if (timer <= 0)
			{
				priority = false;
				displaytext.CrossFadeAlpha (0f, 0.5f, false);
			}
		}
	}
}
