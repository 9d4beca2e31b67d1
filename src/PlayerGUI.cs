/*
 * Pauses and resumes the game. Escape pauses and shows the PauseMenu (and the PauseBGGUI in it),
 * and resumes when pressed again. GameState is 1 while playing.
 */
using UnityEngine;

public class PlayerGUI : MonoBehaviour {

	public int GameState = 1;

	private bool paused = false;
	private GameObject pauseMenu;

	// Use this for initialization
	void Start () {
		pauseMenu = GameObject.Find("PauseMenu");
		if (pauseMenu)
			pauseMenu.SetActive(false);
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
		GameState = 1;
		Time.timeScale = 1.0f;
		AudioListener.pause = false;
		Screen.lockCursor = true;
		Cursor.visible = false;
	}

	// Update is called once per frame
	void Update () {
		if (!Input.GetKeyDown(KeyCode.Escape) || !pauseMenu)
			return;
		if (!paused)
		{
			PauseGame();
			pauseMenu.SetActive(true);
			PauseBGGUI bg = pauseMenu.GetComponentInChildren<PauseBGGUI>();
			if (bg != null)
				bg.Appear();
		}
		else if (pauseMenu.activeSelf)
		{
			UnPauseGame();
			PauseBGGUI bg = pauseMenu.GetComponentInChildren<PauseBGGUI>();
			if (bg != null)
				bg.Disappear();
			pauseMenu.SetActive(false);
		}
	}
}
