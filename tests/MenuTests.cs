// The intro screen and the main menu.
using UnityEngine;
using Xunit;

public class IntroTests
{
    /// <summary>
    /// Returns the color of the named logo's GUI texture; the tests read its alpha to see how far
    /// the logo has faded in.
    /// </summary>
    static Color Logo(string name) { return GameObject.Find(name).guiTexture.color; }

    [Fact]
    public void IntroFadesBothLogosInAndOutThenLoadsTheMainMenu()
    {
        // Logo1 is mostly visible after 1 second while Logo2 is still fully transparent; by 5
        // seconds Logo2 has begun to show, and by 13 seconds the main menu has loaded.
        Play.Start(Levels.Intro);
        Engine.Run(1f);
        Assert.True(Logo("Logo1").a > 0.5f);
        Assert.Equal(0f, Logo("Logo2").a);
        Engine.Run(4f);
        Assert.True(Logo("Logo2").a > 0f);
        Engine.Run(8f);
        Assert.Equal(Levels.MainMenu, Application.loadedLevelName);
    }

    [Fact]
    public void AKeySkipsToTheSecondLogoThenToTheMenu()
    {
        Play.Start(Levels.Intro);
        Engine.Run(0.5f);
        // Space at 0.5 seconds hides Logo1 at once without leaving the intro; Logo2 shows within
        // another 0.5 seconds, and Return then loads the main menu.
        Play.Press(KeyCode.Space);
        Assert.Equal(0f, Logo("Logo1").a);
        Assert.Equal(Levels.Intro, Application.loadedLevelName);
        Engine.Run(0.5f);
        Assert.True(Logo("Logo2").a > 0f);
        Play.Press(KeyCode.Return);
        Assert.Equal(Levels.MainMenu, Application.loadedLevelName);
    }
}

public class MainMenuTests
{
    /// <summary>
    /// The five menu buttons sit in a column at x = 0 from y = 2 down to -2, and the page controls
    /// at x = 3 from y = 1 down to -2. The same page position means different things per page: the
    /// first control is volume down on the option page, next on the how-to-play page and yes on the
    /// confirmation page.
    /// </summary>
    static readonly Vector3 StartButton = new Vector3(0, 2, 0), HowToPlay = new Vector3(0, 1, 0), Option = new Vector3(0, 0, 0),
        Credit = new Vector3(0, -1, 0), Quit = new Vector3(0, -2, 0), PageFirst = new Vector3(3, 1, 0), PageSecond = new Vector3(3, 0, 0),
        PageThird = new Vector3(3, -1, 0), Close = new Vector3(3, -2, 0);

    static MainMenuScript Menu { get { return GameObject.Find("MainMenuLogic").GetComponent<MainMenuScript>(); } }
    static string VolumeText { get { return GameObject.Find("Vol_Text").guiText.text; } }

    [Fact]
    public void HoveringPlaysTheOverSoundAndClickingStartLoadsTheLevel()
    {
        Play.Start(Levels.MainMenu);
        // The sound list is cleared after the menu starts, so only the hover and click sounds are
        // counted, in that order.
        AudioSource.Played.Clear();
        Input.mousePosition = StartButton;
        Engine.Run(0.2f);
        Assert.Equal(new[] { "over" }, AudioSource.Played);
        Play.Click(StartButton);
        Assert.Equal(new[] { "over", "click" }, AudioSource.Played);
        Assert.Equal(Levels.Level, Application.loadedLevelName);
    }

    [Fact]
    public void VolumeStepsByTenAndStaysWithinZeroAndHundred()
    {
        Play.Start(Levels.MainMenu);
        Play.Click(Option);
        Assert.True(GameObject.Find("OptionPage").activeSelf);
        Assert.Equal("100", VolumeText);
        // The volume starts at 100, so stepping up leaves it there; each step down takes 10, and
        // the listener volume follows as a fraction, 90 giving 0.9.
        Play.Click(PageSecond);
        Assert.Equal("100", VolumeText);
        Play.Click(PageFirst);
        Assert.Equal("90", VolumeText);
        Assert.Equal(0.9f, AudioListener.volume, 4);
        // From 90, nine more steps reach 0 and the remaining three leave it there, shown as "00",
        // with the listener and the SaveManager volume both at 0.
        for (int i = 0; i < 12; i++) Play.Click(PageFirst);
        Assert.Equal("00", VolumeText);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0f, GameObject.Find("SaveManager").GetComponent<SaveManagerScript>().volume);
    }

    [Fact]
    public void FullScreenTogglesWithItsTick()
    {
        Play.Start(Levels.MainMenu);
        Play.Click(Option);
        // GameObject.Find returns only active objects, so the tick counts as shown only while it
        // is active; each click on the third control flips full screen and the tick together.
        Assert.False(GameObject.Find("OptionPage/Tick") != null);
        Play.Click(PageThird);
        Assert.True(Screen.fullScreen);
        Assert.NotNull(GameObject.Find("OptionPage/Tick"));
        Play.Click(PageThird);
        Assert.False(Screen.fullScreen);
        Assert.Null(GameObject.Find("OptionPage/Tick"));
    }

    [Fact]
    public void HowToPlayHidesItsButtonsAtTheFirstAndLastPage()
    {
        Play.Start(Levels.MainMenu);
        // The page starts on page 0 with no Prev. The first control advances and the second goes
        // back, and Next is hidden on page 2, the last.
        Play.Click(HowToPlay);
        SpriteRenderer page = GameObject.Find("HowToPlayPage").GetComponent<SpriteRenderer>();
        Assert.Null(GameObject.Find("HowToPlayPage/Prev"));
        Play.Click(PageFirst);
        Assert.Equal("page 1", page.sprite.name);
        Assert.NotNull(GameObject.Find("HowToPlayPage/Prev"));
        Play.Click(PageFirst);
        Assert.Equal("page 2", page.sprite.name);
        Assert.Null(GameObject.Find("HowToPlayPage/Next"));
        Play.Click(PageSecond);
        Play.Click(PageSecond);
        Assert.Equal("page 0", page.sprite.name);
        Assert.Null(GameObject.Find("HowToPlayPage/Prev"));
        Assert.NotNull(GameObject.Find("HowToPlayPage/Next"));
    }

    [Fact]
    public void QuitAsksAndYesQuits()
    {
        Play.Start(Levels.MainMenu);
        // Quit only opens the confirmation page; the first control on it, yes, requests the quit.
        Play.Click(Quit);
        Assert.True(GameObject.Find("ConfirmationPage").activeSelf);
        Assert.False(Application.QuitRequested);
        Play.Click(PageFirst);
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void AClosedPageReturnsToTheMenuAndMenuButtonsWaitWhileAPageShows()
    {
        Play.Start(Levels.MainMenu);
        Play.Click(Credit);
        Assert.True(GameObject.Find("CreditPage").activeSelf);
        // While the credit page shows, clicking Start plays no sound and loads nothing; after
        // Close returns to the menu, the same click loads the level.
        AudioSource.Played.Clear();
        Play.Click(StartButton);
        Assert.Empty(AudioSource.Played);
        Assert.Equal(Levels.MainMenu, Application.loadedLevelName);
        Play.Click(Close);
        Assert.True(Menu.isMainMenu());
        Play.Click(StartButton);
        Assert.Equal(Levels.Level, Application.loadedLevelName);

        // The buttons of a menu without its logic leave the pages alone, and Start still starts.
        Play.Start(Levels.MainMenu, () => GameObject.Find("MainMenuLogic").name = "Logic");
        Play.Click(Option);
        Play.Click(Credit);
        Assert.Null(GameObject.Find("OptionPage"));
        Assert.Null(GameObject.Find("CreditPage"));
        Play.Click(StartButton);
        Assert.Equal(Levels.Level, Application.loadedLevelName);
    }
}
