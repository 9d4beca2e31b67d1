/*
 * Runs a timed assassination mission. While the mission is open, each frame adds the elapsed time
 * and shows the remaining minutes and seconds. The mission ends with a win once the target is
 * destroyed, or with a loss once LoseTimer seconds have passed. Either ending plays its sound,
 * shows its screen, sets missionEnded so Update stops, and pauses the game through the player's
 * PlayerGUI.
 */
using UnityEngine;

public class AssassinEvent : MonoBehaviour {

    public GameObject assassinTarget;
    private float timer;
    bool missionEnded;
    public GameObject winScreen;
    public GameObject loseScreen;
    public GameObject TimeText;
    public AudioClip WinSound, LoseSound;
    public float LoseTimer = 1000;
    private int maxMin, maxSec;
    private int leftMin, leftSec;

    void Start()
    {
        winScreen.SetActive(false);
        loseScreen.SetActive(false);

        maxMin = (int)(LoseTimer / 60);
        maxSec = (int)(LoseTimer % 60);
    }

    void Update()
    {
        if (missionEnded == false)
        {
            timer += Time.deltaTime;
            // The remaining time is split for display: 1000 - 125.5 = 874.5 s gives 14 minutes
            // (874.5 / 60 truncated) and 34 seconds (874.5 % 60 = 34.5, truncated).
            float timeFromMax = LoseTimer - timer;
            leftMin = (int)(timeFromMax / 60);
            leftSec = (int)(timeFromMax % 60);

            TimeText.GetComponent<GUIText>().text = "Time  "+ leftMin.ToString("00") + " : " + leftSec.ToString("00");
            // A destroyed Unity object compares equal to null, and that is what triggers the win.
            if (assassinTarget == null)
            {
                AudioSource.PlayClipAtPoint(WinSound, transform.position);
                Debug.Log("Mission Cleared in " + timer + "Seconds");
                winScreen.SetActive(true);
                missionEnded = true;
                GameObject.Find("Player").GetComponent<PlayerGUI>().PauseGame();
            }

            if (timer >= LoseTimer)
            {
                AudioSource.PlayClipAtPoint(LoseSound, transform.position);
                Debug.Log("Mission Failed in " + timer + "Seconds");
                loseScreen.SetActive(true);
                missionEnded = true;
                GameObject.Find("Player").GetComponent<PlayerGUI>().PauseGame();
            }
        }
    }
}
