/*
 * Persists across scene loads and stretches loadingTexture over the whole screen while
 * Application.isLoadingLevel reports a load in progress.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public Texture loadingTexture;
	public bool loading = true;

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	void Update() {
		if(Application.isLoadingLevel) {
			loading = true;
		} else {
			loading = false;
		}
	}

	void OnGUI() {
		if(loading) {
			GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), loadingTexture, ScaleMode.StretchToFill);
		}
	}
}
