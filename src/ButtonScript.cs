/*
 * Drives a sprite menu button through Unity mouse callbacks. The hover and press flags set in
 * OnMouseOver, OnMouseExit, OnMouseDown and OnMouseUp pick the sprite each Update, and
 * OnMouseUpAsButton performs the action chosen by myType. Main-menu actions go through the
 * MainMenuScript on "MainMenuLogic". Option buttons change fullscreen or the SaveManager volume,
 * and help buttons page the HowToPlayPageScript on AffectedObject. A button with a tick_object
 * also acts as a checkbox.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class ButtonScript : MonoBehaviour
{
    /// <summary>
    /// myType decides which sounds are gated by the main-menu check and which action a click
    /// performs. NONE gets sprites, sounds and, if it has a tick, checkbox toggling.
    /// </summary>
    public enum TypeOfButton{NONE, MainMenu_StartGame, MainMenu_HowToPlay, MainMenu_Option, MainMenu_Credit, MainMenu_Quit, Option_SFXVolMinus, Option_SFXVolPlus, Option_FullScreen,  Help_Next, Help_Prev, Confirmation_Yes, ClosePage};

    /// <summary>
    /// Captured from the SpriteRenderer at Start, so the button can return to its authored sprite.
    /// </summary>
    private Sprite Default;
    public Sprite Over;
    public Sprite Down;

    private bool isOver;
    private bool isDown;

    public GameObject tick_object;
    private bool ticked;
    private bool isCheckbox;

    public AudioClip OverSound;
    public AudioClip ClickSound;

    public TypeOfButton myType;

    public GameObject AffectedObject;

    GameObject obj;

    MainMenuScript script;

    /// <summary>
    /// This is the scene name loaded by a MainMenu_StartGame click; other types ignore it.
    /// </summary>
    public string nextLevelName = "Used for MainMenu_StartGame Only";
   
    void Start()
    {
        // The menu logic object is optional. Without it, script stays null: StartGame still loads
        // its level, but Option, Credit, HowToPlay and Quit do nothing.
        obj = GameObject.Find("MainMenuLogic");
        if (obj)
        {
            script = obj.GetComponent<MainMenuScript>();
        }

        Default = GetComponent<SpriteRenderer>().sprite;
        
        isOver = isDown = false;

        if (tick_object)
        {
            isCheckbox = true;
            ticked = false;

            // A fullscreen checkbox starts ticked to match the current screen mode instead of
            // unticked.
            if (myType == TypeOfButton.Option_FullScreen)
            {
                ticked = Screen.fullScreen;
            }

            tick_object.SetActive(ticked);
        }
    }

    // Update is called once per frame
    void Update()
    {
         // Pressed wins over hover, so holding the button shows Down even while the pointer is
         // over it.
         if (isDown)
            GetComponent<SpriteRenderer>().sprite = Down;
        else if (isOver)
            GetComponent<SpriteRenderer>().sprite = Over;
        else
            GetComponent<SpriteRenderer>().sprite = Default;
    }

     void OnMouseOver()
    {
         // Unity calls OnMouseOver every frame the pointer is on the collider, so checking isOver
         // first plays the hover sound only once per entry.
         if(isOver == false){
             if (myType == TypeOfButton.MainMenu_StartGame
                    || myType == TypeOfButton.MainMenu_Option
                    || myType == TypeOfButton.MainMenu_Credit
                    || myType == TypeOfButton.MainMenu_HowToPlay
                    || myType == TypeOfButton.MainMenu_Quit)
             {
                 // With a MainMenuScript present, main-menu buttons stay silent while
                 // script.isMainMenu() returns false. With no script, they always play.
                 if (!script || (script && script.isMainMenu()))
                 {
                     AudioSource.PlayClipAtPoint(OverSound, transform.position);
                 }
             }
             else
             {
                 AudioSource.PlayClipAtPoint(OverSound, transform.position);
             }
         }

        isOver = true;
    }

    void OnMouseExit()
    {
        isOver = false;
    }

    void OnMouseDown()
    {

        if (myType == TypeOfButton.MainMenu_StartGame
                    || myType == TypeOfButton.MainMenu_Option
                    || myType == TypeOfButton.MainMenu_Credit
                    || myType == TypeOfButton.MainMenu_HowToPlay
                    || myType == TypeOfButton.MainMenu_Quit)
        {
            if (!script || (script && script.isMainMenu()))
            {
                AudioSource.PlayClipAtPoint(ClickSound, transform.position);
            }
        }
        else
        {
            AudioSource.PlayClipAtPoint(ClickSound, transform.position);
        }

        isDown = true;
    }

    void OnMouseUp()
    {
        isDown = false;
    }

    /// <summary>
    /// Unity calls this only when the release happens over the same collider that was pressed.
    /// Clearing both flags shows Default until OnMouseOver sets isOver again.
    /// </summary>
    void OnMouseUpAsButton()
    {
        isDown = false;
        isOver = false;

        // The tick toggles before the type-specific action below and does not depend on it.
        if(isCheckbox)
        {
            ticked = !ticked;
            tick_object.SetActive(ticked);
        }

        if (myType == TypeOfButton.MainMenu_StartGame)
        {
            if (!script || (script && script.isMainMenu()))
            {
                Application.LoadLevel(nextLevelName);
            }
        }
        else if (myType == TypeOfButton.MainMenu_Option)
        {
            if (script && script.isMainMenu())
            {
                script.ChangePage(MainMenuScript.PageDisplay.Option);
            }
        }
        else if (myType == TypeOfButton.MainMenu_Credit)
        {
            if (script && script.isMainMenu())
            {
                script.ChangePage(MainMenuScript.PageDisplay.Credit);
            }
        }
        else if (myType == TypeOfButton.MainMenu_HowToPlay)
        {
            if (script && script.isMainMenu())
            {
                script.ChangePage(MainMenuScript.PageDisplay.HowToPlay);
            }
        }
        else if (myType == TypeOfButton.MainMenu_Quit)
        {
            if (script && script.isMainMenu())
            {
                script.ChangePage(MainMenuScript.PageDisplay.Confirmation, MainMenuScript.Instruction.QuitToWindow);
            }
        }
        else if (myType == TypeOfButton.Option_FullScreen)
        {
            // The tick was already flipped above, so it stays in step with this toggle as long as
            // it started out matching Screen.fullScreen.
            Screen.fullScreen = !Screen.fullScreen;
        }
        else if (myType == TypeOfButton.Option_SFXVolPlus)
        {
            GameObject gobj = GameObject.Find("SaveManager");
            SaveManagerScript script = gobj.GetComponent<SaveManagerScript>();
            // Volume moves in steps of 0.1, is capped at 1 and is applied globally through
            // AudioListener. The label shows it as a percentage: 0.7 displays "70" and 1.0
            // displays "100".
            script.volume = script.volume + 0.1f;
            if (script.volume > 1.0f) script.volume = 1.0f;
            AudioListener.volume = script.volume;

            GameObject.Find("Vol_Text").GetComponent<GUIText>().text = (script.volume * 100.0f).ToString("00");
        }
        else if (myType == TypeOfButton.Option_SFXVolMinus)
        {
            GameObject gobj = GameObject.Find("SaveManager");
            SaveManagerScript script = gobj.GetComponent<SaveManagerScript>();
            script.volume = script.volume - 0.1f;
            // The floor is 0, where the label reads "00".
            if (script.volume < 0.0f) script.volume = 0.0f;
            AudioListener.volume = script.volume;

            GameObject.Find("Vol_Text").GetComponent<GUIText>().text = (script.volume * 100.0f).ToString("00");
        }
        else if (myType == TypeOfButton.Help_Next){

            HowToPlayPageScript hscript = AffectedObject.GetComponent<HowToPlayPageScript>();
            hscript.NextPage();
        }
        else if (myType == TypeOfButton.Help_Prev)
        {

            HowToPlayPageScript hscript = AffectedObject.GetComponent<HowToPlayPageScript>();
            hscript.PrevPage();
        }
        else if (myType == TypeOfButton.Confirmation_Yes)
        {
            // Yes confirms whichever instruction the menu last recorded; only QuitToWindow has an
            // effect here.
            MainMenuScript.Instruction previnstr = script.GetPrevInstruction();
            if (previnstr == MainMenuScript.Instruction.QuitToWindow)
            {
                Application.Quit(); 
            }
        }
        else if (myType == TypeOfButton.ClosePage)
        {
            // Closing sets the menu page to NONE.
            script.ChangePage(MainMenuScript.PageDisplay.NONE);
        }

    }
}
