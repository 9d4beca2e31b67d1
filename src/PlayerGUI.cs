/*
 * Pauses and resumes the game. Escape pauses and shows the PauseMenu (and the PauseBGGUI in it),
 * and resumes when pressed again. GameState is 1 while playing.
 */
using UnityEngine;

public class PlayerGUI : MonoBehaviour {

	public int GameState = 1;

	private bool paused = false;
	private bool menuShown = false;
	private GameObject pauseMenu;
	private PauseBGGUI pauseBG;

	// Use this for initialization
	void Start () {
		pauseMenu = GameObject.Find("PauseMenu");
		if (pauseMenu)
			pauseBG = pauseMenu.GetComponentInChildren<PauseBGGUI>();
		UnPauseGame();
	}

	public bool GetPauseGame()
	{
		return paused;
	}

	public void PauseGame()
	{
		paused = true;
		GameState = 0;
		Time.timeScale = 0.0f;
		AudioListener.pause = true;
		Screen.lockCursor = false;
		Cursor.visible = true;
	}

	public void UnPauseGame()
	{
		paused = false;
		menuShown = false;
		GameState = 1;
		Time.timeScale = 1.0f;
		AudioListener.pause = false;
		Screen.lockCursor = true;
		Cursor.visible = false;
	}

	// Update is called once per frame
	void Update () {
		if (!pauseMenu)
			return;
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!paused)
			{
				PauseGame();
				menuShown = true;
				pauseMenu.SetActive(true);
				if (pauseBG != null)
					pauseBG.Appear();
			}
			else if (menuShown)
			{
				UnPauseGame();
				if (pauseBG != null)
					pauseBG.Disappear();
			}
		}
		// A menu of screen buttons shows only while paused; a menu of UI panels stays active and
		// shows and hides its panels itself.
		if (!paused && pauseBG == null && pauseMenu.activeSelf)
			pauseMenu.SetActive(false);
	}
}
