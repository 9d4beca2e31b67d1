/*
 * Polls a GUITexture button every frame instead of using mouse callbacks. Hit-testing the mouse
 * position against the texture gives hover, held and released states. These states pick the
 * texture and play sounds, and a release hands the click to whichever Button_* action component is
 * on the same object. The AudioSource ignores listener pause, so its sounds still play while
 * AudioListener is paused.
 */
using UnityEngine;

public class ButtonScriptGUI : MonoBehaviour {

    private Texture Default;
    public Texture Over;
    public Texture Down;
    private bool isOver;
    private bool isDown;
    private bool isUp;

    public GameObject AffectedObject;
    public AudioClip OverSound;
    public AudioClip ClickSound;

    private GameObject pl;
    private AudioSource audio;
    /// <summary>
    /// Set after the hover sound plays so it plays once per hover; it is cleared only when the
    /// pointer is off the button.
    /// </summary>
    private bool playsound;
    // Use this for initialization
    void Start () {

        Default = GetComponent<GUITexture>().texture;

        isOver = isDown = false;

        pl = GameObject.Find("Player");
        audio = gameObject.GetComponent<AudioSource>();
	}

    // Update is called once per frame
    void Update()
    {
        // isDown holds while the left button is down over the texture. isUp is true only on the
        // frame the button is released over it.
        isDown = guiTexture.HitTest(Input.mousePosition) && Input.GetMouseButton(0);
        isOver = guiTexture.HitTest(Input.mousePosition);
        isUp = guiTexture.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0);

        if (isOver && !playsound){
            audio.ignoreListenerPause = true;
            audio.PlayOneShot(OverSound);
            playsound = true;
        }
        // A release takes priority and skips the texture change for that frame.
        if (isUp)
        {
            ActivateClick();
        }
        else if (isDown)
        {
            GetComponent<GUITexture>().texture = Down;
        }
        else if (isOver)
        {
            GetComponent<GUITexture>().texture = Over;
        }
        else
        {
            GetComponent<GUITexture>().texture = Default;
            playsound = false;
        }
    }

    void ActivateClick(){

        audio.ignoreListenerPause = true;
        audio.PlayOneShot(ClickSound);

        // The checks run in this fixed order and only the first Button_* component found is
        // activated, so if an object has several, only the earliest in the list runs.
        if(GetComponent<Button_ResumeGame>())
        {
            GetComponent<Button_ResumeGame>().activate();
        }
        else if (GetComponent<Button_Option>())
        {
            GetComponent<Button_Option>().activate();
        }
        else if (GetComponent<Button_Help>())
        {
            GetComponent<Button_Help>().activate();
        }
        else if (GetComponent<Button_Credits>())
        {
            GetComponent<Button_Credits>().activate();
        }
        else if (GetComponent<Button_Quit>())
        {
            GetComponent<Button_Quit>().activate();
        }
        else if (GetComponent<Button_Back>())
        {
            GetComponent<Button_Back>().activate();
        }
        else if (GetComponent<Button_No>())
        {
            GetComponent<Button_No>().activate();
        }
        else if (GetComponent<Button_Yes>())
        {
            GetComponent<Button_Yes>().activate();
        }
        else if (GetComponent<Button_Restart>())
        {
            GetComponent<Button_Restart>().activate();
        }
        else if (GetComponent<Button_FullScreen>())
        {
            GetComponent<Button_FullScreen>().activate();
        }
        else if (GetComponent<Button_VolControl>())
        {
            GetComponent<Button_VolControl>().activate();
        }

    }
}
