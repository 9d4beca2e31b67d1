/*
 * Runs a splash sequence: it fades the first logo in and out, then the second logo in and out,
 * then loads levelName. pages holds the step from 0 to 4. Each fade lerps the GUITexture colour
 * toward its target by fadeSpeed * deltaTime per frame, so it slows near the end, and a threshold
 * snaps it to the target. Any key skips the current logo, or during the second logo jumps straight
 * to loading.
 */
using UnityEngine;

public class IntroScreen : MonoBehaviour {

	public GameObject MirerelLogo;
	public GameObject TORBENIALogo;
	public float fadeSpeed = 1.5f;
	public string levelName = string.Empty;
	Color dpLogoColor;
	Color torbeniaLogoColor;
	int pages = 0;

	// Use this for initialization
	void Start () {
		// The colours set in the inspector are kept as fade-in targets, and both logos then start
		// clear.
		dpLogoColor = MirerelLogo.guiTexture.color;
		torbeniaLogoColor = TORBENIALogo.guiTexture.color;
		MirerelLogo.guiTexture.color = Color.clear;
		TORBENIALogo.guiTexture.color = Color.clear;
	}
	
	// Update is called once per frame
	void Update () {
		if (pages == 0) {
			MirerelLogo.guiTexture.color = Color.Lerp(MirerelLogo.guiTexture.color, dpLogoColor, fadeSpeed * Time.deltaTime);
			// The lerp only nears its target, so a 0.05 alpha margin ends the fade-in and snaps
			// the colour exactly.
			if (MirerelLogo.guiTexture.color.a >= (dpLogoColor.a - 0.05f)) {
				pages = 1;
				MirerelLogo.guiTexture.color = dpLogoColor;
			}
		}
		if (pages == 1) {
			MirerelLogo.guiTexture.color = Color.Lerp(MirerelLogo.guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
			if (MirerelLogo.guiTexture.color.a <= 0.025f) {
				pages = 2;
				MirerelLogo.guiTexture.color = Color.clear;
			}
		}
		if (pages == 2) {
			TORBENIALogo.guiTexture.color = Color.Lerp(TORBENIALogo.guiTexture.color, torbeniaLogoColor, fadeSpeed * Time.deltaTime);
			if (TORBENIALogo.guiTexture.color.a >= (torbeniaLogoColor.a - 0.05f)) {
				pages = 3;
				TORBENIALogo.guiTexture.color = torbeniaLogoColor;
			}
		}
		if (pages == 3) {
			TORBENIALogo.guiTexture.color = Color.Lerp(TORBENIALogo.guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
			if (TORBENIALogo.guiTexture.color.a <= 0.025f) {
				pages = 4;
				TORBENIALogo.guiTexture.color = Color.clear;
			}
		}
		if (pages == 4) {
			Application.LoadLevel(levelName);
		}
		// The skip runs after the step checks, so a skip to 4 loads the level on the next frame.
		if (Input.anyKeyDown) {
			if (pages == 0 || pages == 1) {
				pages = 2;
			} else if (pages == 2 || pages == 3) {
				pages = 4;
			}
			MirerelLogo.guiTexture.color = Color.clear;
			TORBENIALogo.guiTexture.color = Color.clear;
		}
	}
}
