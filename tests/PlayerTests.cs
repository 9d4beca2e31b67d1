// The loading screen, both pause menus, movement and camera, slow time.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests in this assembly run one at a time, so sharing the static player between tests is
/// harmless; StartLevel must run before Fpc is read.
/// </summary>
public class MovementTests
{
    static GameObject player;
    /// <summary>
    /// The component is looked up on every read, so Fpc follows whichever player the last
    /// StartLevel found.
    /// </summary>
    static FirstPersonController Fpc { get { return player.GetComponent<FirstPersonController>(); } }

    static void StartLevel()
    {
        Play.Start(Levels.Level);
        player = GameObject.Find("Player");
        // The tests below take the position after these 0.2 seconds as their start, with z at -4
        // and y at 1.
        Engine.Run(0.2f);
    }

    [Fact]
    public void WalkingMovesThePlayerAndMouseXTurnsIt()
    {
        StartLevel();
        Input.SetAxis("Vertical", 1f);
        Engine.Run(1f);
        // One second of full forward input moves the player WalkSpeed units along z. For example,
        // a WalkSpeed of 5 should put z within 0.1 of 1.
        Assert.True(Mathf.Abs(player.transform.position.z - (-4f + Fpc.WalkSpeed)) < 0.1f, player.transform.position.ToString());
        Assert.True(Fpc.CharMove && Fpc.CharGrounded);
        Input.SetAxis("Vertical", 0f);
        Input.SetAxis("Mouse X", 3f);
        Engine.Run(0.5f);
        // Half a second of Mouse X at 3 must leave the yaw at 180, rounded to one decimal place.
        Assert.Equal(180f, player.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void RunningSpendsStaminaUntilItRunsOutThenItRefills()
    {
        StartLevel();
        Input.SetAxis("Vertical", 1f);
        Input.SetButton("Run", true);
        Engine.Run(1f);
        Assert.True(Fpc.CharRun);
        // Stamina reads 80 after one second of running and 5 after 4.5 more seconds. Running has
        // stopped by then, so it ends before stamina reaches zero.
        Assert.Equal(80f, Fpc.RunStamina, 0);
        Engine.Run(4.5f);
        Assert.False(Fpc.CharRun);
        Assert.Equal(5f, Fpc.RunStamina, 0);
        float z = player.transform.position.z;
        Engine.Run(1f);
        // Run is still held here, yet the player covers only WalkSpeed in one second while stamina
        // refills from 5 to 15.
        Assert.Equal(Fpc.WalkSpeed, player.transform.position.z - z, 1);
        Assert.Equal(15f, Fpc.RunStamina, 0);
        // Holding Run through the refill does not restart running; a release followed by a new
        // press does, with 15 stamina.
        Input.SetButton("Run", false);
        Engine.Frame();
        Input.SetButton("Run", true);
        Engine.Frame();
        Assert.True(Fpc.CharRun);
    }

    [Fact]
    public void JumpingLeavesTheGroundOnlyWhenGrounded()
    {
        StartLevel();
        // PressButton holds Jump for one frame; 0.1 seconds later the player must be above 1.3.
        Play.PressButton("Jump");
        Engine.Run(0.1f);
        Assert.True(Fpc.CharJump);
        float height = player.transform.position.y;
        Assert.True(height > 1.3f);
        // A second jump in the air must not add 0.5 or more to the height.
        Play.PressButton("Jump");
        Engine.Run(0.1f);
        Assert.True(player.transform.position.y < height + 0.5f);
        Engine.Run(1.5f);
        Assert.False(Fpc.CharJump);
        // After 1.5 seconds the player has landed back at a height of 1, to three decimals.
        Assert.Equal(1f, player.transform.position.y, 3);
    }

    [Fact]
    public void CrouchIsKeptUnderAnObstacle()
    {
        StartLevel();
        Input.SetButton("Crouch", true);
        Engine.Frame();
        Assert.True(Fpc.CharCrouch);
        // A crouching player has a controller height of 1, and a standing player has 2 (checked
        // below).
        Assert.Equal(1f, player.GetComponent<CharacterController>().height);
        // Setting crouchObstacle by hand keeps the crouch after the button is released; clearing
        // it lets the player stand within one frame.
        Fpc.crouchObstacle = true;
        Input.SetButton("Crouch", false);
        Engine.Run(0.2f);
        Assert.True(Fpc.CharCrouch);
        Fpc.crouchObstacle = false;
        Engine.Frame();
        Assert.False(Fpc.CharCrouch);
        Assert.Equal(2f, player.GetComponent<CharacterController>().height);

        // A beam that the crouching player's front touches lets it under; backing away ends that.
        GameObject front = Levels.Make("Front", player.transform.position + new Vector3(0, 0, 0.8f), player, "ForwardCollider");
        // The trigger box is 0.8 ahead of the player and the beam is 1.2 ahead, so the two boxes,
        // each half a unit deep, overlap between 0.95 and 1.05 along z.
        front.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        front.GetComponent<BoxCollider>().isTrigger = true;
        GameObject beam = Levels.Make("Beam", player.transform.position + new Vector3(0, 0, 1.2f));
        beam.AddComponent<BoxCollider>().size = new Vector3(0.5f, 2f, 0.5f);
        beam.AddComponent<CrouchObject>();
        Input.SetButton("Crouch", true);
        Engine.Run(0.5f);
        // Crouching into the beam sets crouchObstacle and turns the beam's collider into a
        // trigger, so the player can pass under it.
        Assert.True(Fpc.crouchObstacle && beam.collider.isTrigger);
        Input.SetButton("Crouch", false);
        // Backing off for 0.3 seconds takes the front box off the beam. Both flags clear, and with
        // Crouch released the player stands.
        Input.SetAxis("Vertical", -1f);
        Engine.Run(0.3f);
        Input.SetAxis("Vertical", 0f);
        Engine.Frame();
        Assert.False(Fpc.crouchObstacle || beam.collider.isTrigger);
        Assert.False(Fpc.CharCrouch);
    }

    [Fact]
    public void AStoppedOrPausedPlayerNeitherMovesNorTurns()
    {
        StartLevel();
        // While stopped, neither Vertical nor Mouse X has any effect, so z stays at the start
        // value of -4.
        Fpc.StopPlayerMovement();
        Input.SetAxis("Vertical", 1f);
        Input.SetAxis("Mouse X", 3f);
        Engine.Run(0.5f);
        Assert.Equal(-4f, player.transform.position.z, 3);
        Fpc.ResumePlayerMovement();
        Input.SetAxis("Mouse X", 0f);
        // Vertical stays at 1 through the pause, so the unchanged z and camera rotation come from
        // the pause alone.
        player.GetComponent<PlayerGUI>().PauseGame();
        Quaternion camera = Camera.main.transform.rotation;
        Input.SetAxis("Mouse Y", 3f);
        Engine.Run(0.5f);
        Assert.Equal(-4f, player.transform.position.z, 3);
        Assert.True(camera == Camera.main.transform.rotation);
        player.GetComponent<PlayerGUI>().UnPauseGame();
        Engine.Run(0.5f);
        // Vertical is still 1, so unpausing lets the player walk forward past -3.9 within half a
        // second.
        Assert.True(player.transform.position.z > -3.9f);
    }

    [Fact]
    public void ActivatePushesACrateInFront()
    {
        StartLevel();
        GameObject crate = Levels.Make("Crate", new Vector3(5, 1, -2.5f));
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<CrateScript>();
        // One frame passes with the crate in place before Activate is pressed.
        Engine.Frame();
        Play.PressButton("Activate");
        Engine.Run(2f);
        // The push moves the crate one unit along z, from -2.5 to -1.5, and leaves x at 5.
        Assert.True(Mathf.Abs(crate.transform.position.z + 1.5f) < 0.1f, crate.transform.position.ToString());
        Assert.Equal(5f, crate.transform.position.x, 3);

        // A crate turned a quarter goes the way it is pushed too; a ball that rolls into a crate
        // never pushed leaves that crate where it stands.
        Object.Destroy(crate);
        GameObject turned = Levels.Make("Crate", new Vector3(5, 1, -2.5f));
        // The crate is turned 90 degrees about y, yet it must still move along z with x within
        // 0.01 of 5, so the push does not follow the crate's own axes.
        turned.transform.rotation = Quaternion.Euler(0, 90, 0);
        turned.AddComponent<BoxCollider>();
        turned.AddComponent<CrateScript>();
        GameObject still = Levels.Make("Crate", new Vector3(9, 1, 0));
        still.AddComponent<BoxCollider>();
        still.AddComponent<CrateScript>();
        GameObject ball = Levels.Make("Ball", new Vector3(9, 1, 0.7f));
        ball.AddComponent<SphereCollider>().radius = 0.3f;
        ball.AddComponent<Rigidbody>();
        Engine.Frame();
        Play.PressButton("Activate");
        Engine.Run(2f);
        Assert.True(Mathf.Abs(turned.transform.position.z + 1.5f) < 0.1f && Mathf.Abs(turned.transform.position.x - 5f) < 0.01f, turned.transform.position.ToString());
        // The untouched crate is compared exactly, so the ball may not move it at all.
        Assert.Equal(new Vector3(9, 1, 0), still.transform.position);
    }
}

public class PauseTests
{
    // A pause menu of screen buttons, each a GUITexture row under the screen's middle.
    static GameObject GuiButton<T>(string name, GameObject parent, int row) where T : Component
    {
        GameObject g = Levels.Make(name, new Vector3(0.5f, 0.5f, 0), parent);
        // Row n sits 40 pixels lower than row n-1 and is 100 wide and 30 high, centred sideways on
        // the screen's middle.
        g.AddComponent<GUITexture>().pixelInset = new Rect(-50, -40 * row, 100, 30);
        g.AddComponent<AudioSource>();
        g.AddComponent<T>();
        // The clips are named after the button, so a test can find, for example, "Resume click" in
        // AudioSource.Played.
        ButtonScriptGUI b = g.AddComponent<ButtonScriptGUI>();
        b.OverSound = new AudioClip(name + " over");
        b.ClickSound = new AudioClip(name + " click");
        return g;
    }

    /// <summary>
    /// Takes the screen's middle as (640, 360) and points 10 pixels above the bottom of a button's
    /// inset. For row 2 this gives y 290, inside the inset that spans 280 to 310.
    /// </summary>
    static Vector3 Row(int row) { return new Vector3(640, 360 - 40 * row + 10, 0); }

    static GameObject BuildScreenMenu()
    {
        GameObject menu = null;
        // The menu is made before the first frame of the level. The tests expect it hidden from
        // then until Escape is pressed.
        Play.Start(Levels.Level, () => menu = Levels.Make("PauseMenu", Vector3.zero));
        GuiButton<Button_ResumeGame>("Resume", menu, 0);
        GameObject saved = Levels.Make("SavedVariable", Vector3.zero);
        saved.AddComponent<SavedVariableAcrossLevel>();
        GameObject volText = Levels.Make("VolText", Vector3.zero, menu);
        volText.AddComponent<GUIText>();
        // VolPlus keeps its default myType; only VolMinus sets minus explicitly.
        GuiButton<Button_VolControl>("VolPlus", menu, 1).GetComponent<Button_VolControl>().volText = volText;
        Button_VolControl minus = GuiButton<Button_VolControl>("VolMinus", menu, 2).GetComponent<Button_VolControl>();
        minus.volText = volText;
        minus.myType = Button_VolControl.VolControl.minus;
        GameObject sure = Levels.Make("AreYouSure", Vector3.zero);
        GuiButton<Button_Yes>("Yes", sure, 4);
        GuiButton<Button_No>("No", sure, 5).GetComponent<Button_No>().pageToHide = sure;
        Button_Quit quit = GuiButton<Button_Quit>("Quit", menu, 3).GetComponent<Button_Quit>();
        // Clicking Quit hides CurrentPage and shows ConfirmationPage, and No hides pageToHide
        // again.
        quit.ConfirmationPage = sure;
        quit.CurrentPage = menu;
        // The confirmation page is hidden only after 0.1 seconds of frames with it active, so its
        // objects have already run when a test begins.
        Engine.Run(0.1f);
        sure.SetActive(false);
        return menu;
    }

    /// <summary>
    /// The component is looked up on every read, so it follows the player of the current level.
    /// </summary>
    static PlayerGUI Gui { get { return GameObject.Find("Player").GetComponent<PlayerGUI>(); } }

    [Fact]
    public void EscapePausesWithTheMenuAndResumeResumes()
    {
        GameObject menu = BuildScreenMenu();
        Assert.False(menu.activeSelf);
        Play.Press(KeyCode.Escape);
        Assert.True(menu.activeSelf);
        // Pausing sets the time scale to 0, pauses audio and moves GameState off 1; Resume sets
        // GameState back to 1 and the time scale back to 1.
        Assert.True(Gui.GetPauseGame());
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.NotEqual(1, Gui.GameState);
        Play.Click(Row(0));
        Assert.Contains("Resume click", AudioSource.Played);
        Assert.False(menu.activeSelf);
        Assert.False(Gui.GetPauseGame());
        Assert.Equal(1, Gui.GameState);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscapeAgainResumes()
    {
        GameObject menu = BuildScreenMenu();
        Play.Press(KeyCode.Escape);
        // A second Escape acts as a toggle and closes the menu.
        Play.Press(KeyCode.Escape);
        Assert.False(menu.activeSelf);
        Assert.False(Gui.GetPauseGame());
    }

    [Fact]
    public void VolumeButtonsStepWithinZeroAndHundredAndAreHeard()
    {
        BuildScreenMenu();
        Play.Press(KeyCode.Escape);
        // Plus at full volume stays at "100"; three clicks on minus step 10 each, down to "70".
        Play.Click(Row(1));
        Assert.Equal("100", GameObject.Find("VolText").guiText.text);
        for (int i = 0; i < 3; i++) Play.Click(Row(2));
        Assert.Equal("70", GameObject.Find("VolText").guiText.text);
        // The listener volume is checked one frame after the clicks.
        Engine.Frame();
        Assert.True(Mathf.Abs(AudioListener.volume - 0.7f) < 1e-4f, AudioListener.volume.ToString());
        // Nine more steps from 70 would reach -20, but the text must read "00", so the value stops
        // at zero and is shown with two digits.
        for (int i = 0; i < 9; i++) Play.Click(Row(2));
        Assert.Equal("00", GameObject.Find("VolText").guiText.text);
    }

    [Fact]
    public void QuitAsksNoGoesBackAndYesLoadsThePreviousLevel()
    {
        GameObject menu = BuildScreenMenu();
        Play.Press(KeyCode.Escape);
        Play.Click(Row(3));
        GameObject sure = GameObject.Find("AreYouSure");
        // Quit hides the menu; No (row 5) hides the question and brings the menu back; Quit
        // followed by Yes (row 4) loads the main menu.
        Assert.False(menu.activeSelf);
        Play.Click(Row(5));
        Assert.False(sure.activeSelf);
        Assert.True(menu.activeSelf);
        Play.Click(Row(3));
        Play.Click(Row(4));
        Assert.Equal(Levels.MainMenu, Application.loadedLevelName);
    }

    [Fact]
    public void TheLoadingScreenSurvivesTheLoadAndDrawsOnlyWhileLoading()
    {
        Play.Start(Levels.MainMenu);
        LoadingScreen screen = Levels.Make("MissionSelectionLogic", Vector3.zero).AddComponent<LoadingScreen>();
        screen.loadingTexture = new Texture2D("loading");
        Engine.Frame();
        // The draws from the first frame after the screen is added are cleared, so the next frame
        // shows that nothing is drawn while no load is under way.
        GUI.Drawn.Clear();
        Engine.Frame();
        Assert.Empty(GUI.Drawn);
        Application.LoadLevel(Levels.Level);
        Engine.Frame();
        // The first frame after LoadLevel draws the loading texture once. The object survives the
        // load, and the next frame ends loading without drawing again.
        Assert.Equal(new[] { "loading" }, GUI.Drawn);
        Assert.Equal(Levels.Level, Application.loadedLevelName);
        Assert.True(screen);
        Engine.Frame();
        Assert.False(screen.loading);
        Assert.Single(GUI.Drawn);
    }
}

public class SlowTimeTests
{
    [Fact]
    public void SlowTimeSlowsWhileStaminaLastsThenTimeComesBack()
    {
        Play.Start(Levels.Level);
        FirstPersonController fpc = GameObject.Find("Player").GetComponent<FirstPersonController>();
        Input.SetButton("SlowTime", true);
        Engine.Run(1f);
        Assert.True(fpc.SlowTime);
        // Holding SlowTime for one second sets the time scale to 0.1 and spends stamina below 80.
        Assert.Equal(0.1f, Time.timeScale, 3);
        Assert.True(fpc.RunStamina < 80f);
        Engine.Run(5f);
        // After five more seconds the slowdown ends by itself, the time scale is 1 again and the
        // fixed step is not left above 0.021.
        Assert.False(fpc.SlowTime);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Time.fixedDeltaTime <= 0.021f, Time.fixedDeltaTime.ToString());
        // Holding the button does not restart the slowdown; a release followed by a new press
        // does.
        Input.SetButton("SlowTime", false);
        Engine.Frame();
        Input.SetButton("SlowTime", true);
        Engine.Frame();
        Assert.True(fpc.SlowTime);
        Input.SetButton("SlowTime", false);
    }

    [Fact]
    public void AHitSlowsTimeBrieflyAndOnlyFromFullSpeed()
    {
        Play.Start(Levels.Level);
        SlowTime slow = GameObject.Find("Player").GetComponent<SlowTime>();
        slow.SetHitSlowTime();
        Engine.Frame();
        // One frame after a hit the time scale is 0.01.
        Assert.Equal(0.01f, Time.timeScale);
        slow.SetHitSlowTime();
        // A hit that arrives while time is already slowed leaves slowHitTime false, so only a hit
        // at full speed slows time.
        Assert.False(slow.slowHitTime);
        slow.SetHitSlowTime();
        Engine.Run(5f);
        // Five seconds after the last hit, time is back at full speed.
        Assert.Equal(1f, Time.timeScale);
    }
}

public class PausePanelTests
{
    /// <summary>
    /// Build assigns this static, and Find reads the tree under PauseMenu by path.
    /// </summary>
    static GameObject menu;

    static T Panel<T>(string name) where T : Component
    {
        GameObject g = Levels.Make(name, Vector3.zero, menu);
        g.AddComponent<Image>();
        // Button panels get their Button before PauseButtonsGUI, so the Button is already on the
        // object when the script is added.
        if (typeof(T) == typeof(PauseButtonsGUI)) g.AddComponent<Button>();
        return g.AddComponent<T>();
    }

    // A pause menu of UI panels: the background that shows and hides the rest first, then its
    // buttons, images, backgrounds and volume bar, wired as the scene wires its buttons.
    static void Build()
    {
        menu = Levels.Make("PauseMenu", Vector3.zero);
        Panel<PauseBGGUI>("PauseBG");
        foreach (string b in new[] { "ResumeButton", "RestartButton", "OptionsButton", "HelpButton", "ExitButton", "BackButton", "FullScreenButton", "YesButton", "NoButton" })
            Panel<PauseButtonsGUI>(b).delayappear = 0.1f;
        foreach (string i in new[] { "HowToPlay", "AreYouSure", "Volminus", "Volplus", "FullscreenImage", "VolumeImage" })
            Panel<PauseImageGUI>(i);
        foreach (string bg in new[] { "HelpBackground", "OptionsBackground", "ExitBackground" })
            Panel<PauseBGsmallGUI>(bg);
        GameObject bar = Levels.Make("VolumeControl", Vector3.zero, menu);
        Slider slider = bar.AddComponent<Slider>();
        Levels.Make("Fill", Vector3.zero, bar).AddComponent<Image>();
        GUIVolume volume = bar.AddComponent<GUIVolume>();
        // Changing the slider's value calls UpdateVolume, so setting the value directly changes
        // AudioListener.volume.
        slider.onValueChanged.AddListener(volume.UpdateVolume);
        Levels.Make("MissionSelectionLogic", Vector3.zero).AddComponent<LoadingScreen>();

        // Restart and Exit only set where the YesButton's script will go; Yes then goes there.
        PauseButtonsGUI yes = Find<PauseButtonsGUI>("YesButton");
        Find<Button>("RestartButton").onClick.AddListener(yes.SetYesToRestartLevel);
        Find<Button>("ExitButton").onClick.AddListener(yes.SetYesToMainMenu);
        Find<Button>("YesButton").onClick.AddListener(yes.GoToCorrectPlace);
        Find<Button>("FullScreenButton").onClick.AddListener(Find<PauseButtonsGUI>("FullScreenButton").FullScreenToggle);
        Find<Button>("OptionsButton").onClick.AddListener(volume.Appear);
        // With a delay of 0.2, the volume image still has a fill of 0 at 0.1 seconds after Options
        // and a fill of 1 at 0.3 seconds.
        Find<PauseImageGUI>("VolumeImage").delayappear = 0.2f;
        Find<Button>("OptionsButton").onClick.AddListener(Find<PauseImageGUI>("VolumeImage").Appear);
    }

    static T Find<T>(string name) { return GameObject.Find("PauseMenu/" + name).GetComponent<T>(); }
    static float Fill(string name) { return Find<Image>(name).fillAmount; }

    [Fact]
    public void EscapeShowsTheBackgroundAndTheMainButtonsAndEscapeHidesThem()
    {
        // Build runs as the extra action, so the menu exists before the level's first frame.
        Play.Start(Levels.Level, Build);
        Engine.Run(0.2f);
        Assert.Equal(0f, Fill("PauseBG"));
        Play.Press(KeyCode.Escape);
        Engine.Run(0.5f);
        Assert.Equal(1f, Fill("PauseBG"), 1);
        Assert.Equal(1f, Fill("ResumeButton"));
        Assert.Equal(1f, Fill("ExitButton"));
        // Only the main buttons fill; the YesButton of the confirmation stays empty.
        Assert.Equal(0f, Fill("YesButton"));
        Assert.True(Find<Button>("ResumeButton").interactable);
        Assert.Equal(0f, Time.timeScale);
        Play.Press(KeyCode.Escape);
        Engine.Run(0.5f);
        Assert.Equal(0f, Fill("PauseBG"));
        Assert.Equal(0f, Fill("ResumeButton"));
        Assert.False(Find<Button>("ResumeButton").interactable);
        Assert.Equal(1f, Time.timeScale);

        // Opened again while it still goes away, the menu comes back whole; closed while it
        // still comes in, it goes away whole.
        foreach (float whole in new[] { 1f, 0f })
        {
            Play.Press(KeyCode.Escape);
            Engine.Run(0.5f);
            Play.Press(KeyCode.Escape);
            Play.Press(KeyCode.Escape);
            Engine.Run(0.5f);
            Assert.Equal(whole, Fill("PauseBG"));
            Assert.Equal(whole, Fill("ResumeButton"));
        }
    }

    [Fact]
    public void YesAfterRestartReloadsTheLevelAndAfterExitGoesToTheMainMenu()
    {
        Play.Start(Levels.Level, Build);
        Play.Press(KeyCode.Escape);
        // Yes, pressed before Restart or Exit, has no place to go, so the game stays paused.
        Find<Button>("YesButton").onClick.Invoke();
        Engine.Frame();
        Assert.True(GameObject.Find("Player").GetComponent<PlayerGUI>().GetPauseGame());
        Find<Button>("RestartButton").onClick.Invoke();
        Find<Button>("YesButton").onClick.Invoke();
        Engine.Frame();
        Assert.Equal(Levels.Level, Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        // The menu made by Build is gone after the reload, so the exit case builds it again.
        Assert.Null(GameObject.Find("PauseMenu"));

        Play.Start(Levels.Level, Build);
        Play.Press(KeyCode.Escape);
        Find<Button>("ExitButton").onClick.Invoke();
        Find<Button>("YesButton").onClick.Invoke();
        Engine.Frame();
        Assert.Equal(Levels.MainMenu, Application.loadedLevelName);
    }

    [Fact]
    public void TheVolumeBarAppearsAndSetsTheVolumeAndFullScreenToggles()
    {
        Play.Start(Levels.Level, Build);
        Play.Press(KeyCode.Escape);
        Find<Button>("OptionsButton").onClick.Invoke();
        Engine.Run(0.1f);
        Assert.Equal(0f, Fill("VolumeImage"));
        Engine.Run(0.2f);
        Assert.Equal(1f, Fill("VolumeImage"));
        // Once Options is pressed, the bar's fill turns fully opaque and the slider becomes
        // usable.
        Assert.Equal(1f, GameObject.Find("PauseMenu/VolumeControl/Fill").GetComponent<Image>().color.a);
        Assert.True(Find<Slider>("VolumeControl").interactable);
        Find<Slider>("VolumeControl").value = 0.3f;
        Assert.Equal(0.3f, AudioListener.volume);
        Find<Button>("FullScreenButton").onClick.Invoke();
        // From the state after Start, one toggle turns full screen on.
        Assert.True(Screen.fullScreen);
        Play.Press(KeyCode.Escape);
        Engine.Run(0.3f);
        // Closing the pause fades the bar's fill almost to nothing within 0.3 seconds and disables
        // the slider.
        Assert.True(GameObject.Find("PauseMenu/VolumeControl/Fill").GetComponent<Image>().color.a < 0.001f);
        Assert.False(Find<Slider>("VolumeControl").interactable);

        // Options pressed again while the bar still fades away brings it back whole.
        Play.Press(KeyCode.Escape);
        Find<Button>("OptionsButton").onClick.Invoke();
        Engine.Run(0.3f);
        Play.Press(KeyCode.Escape);
        // The menu is closed and reopened at once, and Options is pressed again while the bar is
        // still fading.
        Play.Press(KeyCode.Escape);
        Find<Button>("OptionsButton").onClick.Invoke();
        Engine.Run(0.3f);
        Assert.Equal(1f, GameObject.Find("PauseMenu/VolumeControl/Fill").GetComponent<Image>().color.a);
    }
}
