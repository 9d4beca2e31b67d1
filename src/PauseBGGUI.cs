using UnityEngine;

using UnityEngine.UI;

public class PauseBGGUI : MonoBehaviour {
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

        if (mycolor.a <= 0.0f)
        {
            mycolor.a = 0.0f;
        }
        else
        {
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

    public void NewAppear()
    {
        Show = true;
        Done = false;
        Fade = false;

        this.transform.SetSiblingIndex(0);
    }
    public void Appear()
    {
        Show = true;
        Done = false;
        Fade = false;

        //buttons
        PauseButtonsGUI pbg1 = resume.GetComponent<PauseButtonsGUI>();
        pbg1.Appear();
        pbg1 = restart.GetComponent<PauseButtonsGUI>();
        pbg1.Appear();
        pbg1 = options.GetComponent<PauseButtonsGUI>();
        pbg1.Appear();
        pbg1 = help.GetComponent<PauseButtonsGUI>();
        pbg1.Appear();
        pbg1 = exit.GetComponent<PauseButtonsGUI>();
        pbg1.Appear();

        this.transform.SetSiblingIndex(0);
    }
	public void SelfDisappear()
	{
		Show = false;
		Done = true;
		Fade = true;
	}
    public void Disappear()
    {
        Show = false;
        Done = true;
		Fade = true;

        //buttons
        PauseButtonsGUI pbg1 = resume.GetComponent<PauseButtonsGUI>();
        pbg1.Disappear();
        pbg1 = restart.GetComponent<PauseButtonsGUI>();
        pbg1.Disappear();
        pbg1 = options.GetComponent<PauseButtonsGUI>();
        pbg1.Disappear();
        pbg1 = help.GetComponent<PauseButtonsGUI>();
        pbg1.Disappear();
        pbg1 = exit.GetComponent<PauseButtonsGUI>();
        pbg1.Disappear();
        pbg1 = back.GetComponent<PauseButtonsGUI>();
        pbg1.Disappear();
        pbg1 = fullscreen.GetComponent<PauseButtonsGUI>();
        pbg1.Disappear();
        pbg1 = yes.GetComponent<PauseButtonsGUI>();
        pbg1.Disappear();
        pbg1 = no.GetComponent<PauseButtonsGUI>();
        pbg1.Disappear();

        //images
        PauseImageGUI pim1 = howtoplay.GetComponent<PauseImageGUI>();
        pim1.Disappear();
        pim1 = rusure.GetComponent<PauseImageGUI>();
        pim1.Disappear();
        pim1 = volminus.GetComponent<PauseImageGUI>();
        pim1.Disappear();
        pim1 = volplus.GetComponent<PauseImageGUI>();
        pim1.Disappear();
        pim1 = fullscreenimage.GetComponent<PauseImageGUI>();
        pim1.Disappear();
        pim1 = volumeimage.GetComponent<PauseImageGUI>();
        pim1.Disappear();

        //background
        PauseBGsmallGUI pbgs1 = HELPBG.GetComponent<PauseBGsmallGUI>();
        pbgs1.Disappear();
        pbgs1 = EXITBG.GetComponent<PauseBGsmallGUI>();
        pbgs1.Disappear();
        pbgs1 = OPTIONBG.GetComponent<PauseBGsmallGUI>();
        pbgs1.Disappear();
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
            fillamount -= UnityEngine.Time.unscaledDeltaTime * increment;
            if (fillamount <= 0.0f)
            {
                Done = false;
            }
        }
        UpdateFillAmount();
	}
}
