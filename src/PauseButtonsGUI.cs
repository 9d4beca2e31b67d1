/*
 * A pause menu button that wipes in by image fill after delayappear seconds of unscaled time. It
 * is interactable only while shown. It also provides the actions the buttons trigger: confirmed
 * restart or return to main menu, chosen by checker, and a fullscreen toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButtonsGUI : MonoBehaviour {
    public bool Show;
    public bool Done;

    Image myimage;
    float fillamount;
    float increment;

    Button mybutton;
    Rect temprect;

    public float delayappear;
    public float delaytimer;

    int checker;
    // Use this for initialization; Awake, as the pause background may hide the buttons in its Start
    void Awake () {
        Show = false;
        Done = false;

        fillamount = 0.0f;
        increment = 10.0f;

        myimage = GetComponent<Image>();
        mybutton = GetComponent<Button>();

        myimage.fillAmount = fillamount;
    }

    public void Appear()
    {
        Show = true;
        Done = false;
        delaytimer = delayappear;

        mybutton.interactable = true;

        // Index 35 raises a shown button above other siblings, and Disappear drops it to index 1.
        this.transform.SetSiblingIndex(35);
    }
    public void SetYesToMainMenu()
    {
        checker = 2;
    }
    public void SetYesToRestartLevel()
    {
        checker = 1;
    }
    /// <summary>
    /// checker starts at 0, so nothing happens until SetYesToRestartLevel (1) or SetYesToMainMenu
    /// (2) has run.
    /// </summary>
    public void GoToCorrectPlace()
    {
        switch (checker)
        {
            case 1:
                RestartLevel();
                break;
            case 2:
                GoToMainMenu();
                break;
            default:
                break;
        }
    }

    public void GoToMainMenu()
    {
        // Unpauses before leaving, then frees the cursor for the menu.
        GameObject.Find("Player").GetComponent<PlayerGUI>().UnPauseGame();
        Screen.lockCursor = false;
        Application.LoadLevel("MainMenu");
    }

    public void RestartLevel()
    {
        GameObject.Find("Player").GetComponent<PlayerGUI>().UnPauseGame();
        Screen.lockCursor = false;
        // Sets the persistent loading screen's flag at once, so its overlay draws before the next
        // Update reads isLoadingLevel.
        GameObject.Find("MissionSelectionLogic").GetComponent<LoadingScreen>().loading = true;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Disappear()
    {
        Show = false;
        Done = true;

        // Logs the object's name when no Button is on it, which helps trace the failure on the
        // next line.
        if (!mybutton)
        {
            Debug.Log(this.gameObject.name);
        }

        mybutton.interactable = false;

        this.transform.SetSiblingIndex(1);
    }

    public void UpdateFillAmount()
    {
        myimage.fillAmount = fillamount;
    }

    public void UpdateTimer()
    {
        // Counts down only while the timer is non-negative, so it stops just below zero.
        if (delaytimer >= 0.0f)
        {
            delaytimer -= UnityEngine.Time.unscaledDeltaTime;
        }
    }

    // Update is called once per frame
    void Update () {
        UpdateTimer();

        // The wipe starts only after the delay. With increment 10 it takes about 0.1 seconds and
        // is clamped exactly to 1, or to 0 when hiding.
        if (Show && !Done && delaytimer <= 0.0f)
        {
            fillamount += UnityEngine.Time.unscaledDeltaTime * increment;
            if (fillamount >= 1.0f)
            {
                Done = true;
                fillamount = 1.0f;
            }
        }

        if (!Show && Done)
        {
            fillamount -= UnityEngine.Time.unscaledDeltaTime * increment;
            if (fillamount <= 0.0f)
            {
                Done = false;
                fillamount = 0.0f;
            }
        }

        UpdateFillAmount();
	}

    public void FullScreenToggle()
    {
        Screen.fullScreen = ! Screen.fullScreen;
    }
}
