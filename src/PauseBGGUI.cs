/*
 * Animates the pause menu background and hides or shows the menu elements under it. Start looks up
 * every element by name, then calls Disappear so the menu starts hidden. Each frame runs two
 * animations. Fill grows or shrinks at 4 per second, driven by Show and Done. Alpha either snaps
 * to 1 or fades toward 0 at 4 per second, driven by Fade. Appear shows the five main buttons,
 * while NewAppear and SelfDisappear change only this image.
 */
using UnityEngine;

using UnityEngine.UI;

public class PauseBGGUI : MonoBehaviour {
    /// <summary>
    /// Show is the wanted state. Show true with Done false grows the fill, and Show false with Done
    /// true shrinks it. Reaching the end flips Done, which leaves a pair that holds the fill still.
    /// </summary>
    bool Show;
    bool Done;
	//True for fade, false for siblings
	bool Fade;

    Image myimage;
    Color mycolor;

    float fillamount;
    float increment;
	float ColorAlphacrement;

    GameObject resume ;
    GameObject restart;
    GameObject options;
    GameObject help;
    GameObject exit;
    GameObject back;
    GameObject fullscreen;
    GameObject yes;
    GameObject no;

    GameObject howtoplay;
    GameObject rusure;
    GameObject volminus;
    GameObject volplus;
    GameObject fullscreenimage;
    GameObject volumeimage;

    GameObject volbar;

    GameObject HELPBG;
    GameObject OPTIONBG;
    GameObject EXITBG;


    // Use this for initialization
	void Start () {
        Show = false;
        Done = false;
		Fade = false;

        fillamount = 0.0f;
        increment = 4.0f;
		ColorAlphacrement = 4.0f;

        myimage = GetComponent<Image>();
        myimage.fillAmount = fillamount;
        mycolor = myimage.color;

        // GameObject.Find only returns active objects, so each of these must exist, be active and
        // have these exact names when Start runs.
        resume = GameObject.Find("ResumeButton");
        restart = GameObject.Find("RestartButton");
        options = GameObject.Find("OptionsButton");
        help = GameObject.Find("HelpButton");
        exit = GameObject.Find("ExitButton");
        back = GameObject.Find("BackButton");
        fullscreen = GameObject.Find("FullScreenButton");
        yes = GameObject.Find("YesButton");
        no = GameObject.Find("NoButton");

        howtoplay = GameObject.Find("HowToPlay");
        rusure = GameObject.Find("AreYouSure");
        volbar = GameObject.Find("VolumeControl");
        volminus = GameObject.Find("Volminus");
        volplus = GameObject.Find("Volplus");
        fullscreenimage = GameObject.Find("FullscreenImage");
        volumeimage = GameObject.Find("VolumeImage");

        HELPBG = GameObject.Find("HelpBackground");
        OPTIONBG = GameObject.Find("OptionsBackground");
        EXITBG = GameObject.Find("ExitBackground");

        // This reaches into the buttons and the volume bar, which use their own Button or Slider.
        // Those scripts fetch these in Awake so the components are ready before this Start.
        Disappear();
	}
    public bool IsDone()
    {
        return Done;
    }
	public void FadeComeIn()
	{
		Fade = false;
	}
	public void FadeGoAway()
	{
		Fade = true;
	}
    void FadeAway()
    {
        mycolor = myimage.color;

        // Once alpha is at or below zero the image is left untouched. One frame's step can take it
        // a little below zero, such as 0.05 - 4 * 0.02 = -0.03.
        if (mycolor.a <= 0.0f)
        {
            mycolor.a = 0.0f;
        }
        else
        {
            // Unscaled time keeps this running even if Time.timeScale is zero. From alpha 1 the
            // fade takes about 0.25 seconds.
            mycolor.a -= ColorAlphacrement * UnityEngine.Time.unscaledDeltaTime;
            myimage.color = mycolor;
        }
    }

    void FadeAppear()
    {
        mycolor = myimage.color;
        mycolor.a = 1.0f;
        myimage.color = mycolor;
    }

    /// <summary>
    /// Works like Appear but leaves every child element alone.
    /// </summary>
    public void NewAppear()
    {
        Show = true;
        Done = false;
        Fade = false;

        // Index 0 places this image first among its siblings, so the UI draws it behind them.
        this.transform.SetSiblingIndex(0);
    }
    /// <summary>
    /// Shows only the resume, restart, options, help and exit buttons. The back, fullscreen, yes
    /// and no buttons keep their current state.
    /// </summary>
    public void Appear()
    {
        Show = true;
        Done = false;
        Fade = false;

        //buttons
        PauseButtonsGUI button = resume.GetComponent<PauseButtonsGUI>();
        button.Appear();
        button = restart.GetComponent<PauseButtonsGUI>();
        button.Appear();
        button = options.GetComponent<PauseButtonsGUI>();
        button.Appear();
        button = help.GetComponent<PauseButtonsGUI>();
        button.Appear();
        button = exit.GetComponent<PauseButtonsGUI>();
        button.Appear();

        this.transform.SetSiblingIndex(0);
    }
	/// <summary>
	/// Hides only this background and leaves the child elements as they are.
	/// </summary>
	public void SelfDisappear()
	{
		Show = false;
		Done = true;
		Fade = true;
	}
    /// <summary>
    /// Hides this background and every element looked up in Start, including the nine buttons, six
    /// images, three small backgrounds and the volume bar.
    /// </summary>
    public void Disappear()
    {
        Show = false;
        Done = true;
		Fade = true;

        //buttons
        PauseButtonsGUI button = resume.GetComponent<PauseButtonsGUI>();
        button.Disappear();
        button = restart.GetComponent<PauseButtonsGUI>();
        button.Disappear();
        button = options.GetComponent<PauseButtonsGUI>();
        button.Disappear();
        button = help.GetComponent<PauseButtonsGUI>();
        button.Disappear();
        button = exit.GetComponent<PauseButtonsGUI>();
        button.Disappear();
        button = back.GetComponent<PauseButtonsGUI>();
        button.Disappear();
        button = fullscreen.GetComponent<PauseButtonsGUI>();
        button.Disappear();
        button = yes.GetComponent<PauseButtonsGUI>();
        button.Disappear();
        button = no.GetComponent<PauseButtonsGUI>();
        button.Disappear();

        //images
        PauseImageGUI image = howtoplay.GetComponent<PauseImageGUI>();
        image.Disappear();
        image = rusure.GetComponent<PauseImageGUI>();
        image.Disappear();
        image = volminus.GetComponent<PauseImageGUI>();
        image.Disappear();
        image = volplus.GetComponent<PauseImageGUI>();
        image.Disappear();
        image = fullscreenimage.GetComponent<PauseImageGUI>();
        image.Disappear();
        image = volumeimage.GetComponent<PauseImageGUI>();
        image.Disappear();

        //background
        PauseBGsmallGUI background = HELPBG.GetComponent<PauseBGsmallGUI>();
        background.Disappear();
        background = EXITBG.GetComponent<PauseBGsmallGUI>();
        background.Disappear();
        background = OPTIONBG.GetComponent<PauseBGsmallGUI>();
        background.Disappear();
        //volume
        GUIVolume gv = volbar.GetComponent<GUIVolume>();
        gv.Disappear();
    }

    public void UpdateFillAmount()
    {
        myimage.fillAmount = fillamount;
    }

	// Update is called once per frame
	void Update () {
		if (Fade)
        {
            FadeAway();
        }
        else
        {
            FadeAppear();
        }

        // The single & still evaluates both bools and gives the same result as &&. With increment
        // 4, the fill goes from 0 to 1 in about 0.25 seconds.
        if (Show & !Done)
        {
            fillamount += UnityEngine.Time.unscaledDeltaTime * increment;
            if (fillamount >= 1.0f)
            {
                Done = true;
            }
        }
        if (!Show & Done)
        {
            // fillamount is not clamped here, so the last step can carry it past 0, or past 1 in
            // the branch above.
            fillamount -= UnityEngine.Time.unscaledDeltaTime * increment;
            if (fillamount <= 0.0f)
            {
                Done = false;
            }
        }
        UpdateFillAmount();
	}
}
