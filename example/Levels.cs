// Builds the game's levels in code, doing the engine's part in place of its scene files.
// Assets (sprites, sounds, textures, prefabs) are blank placeholders made here.
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
    /// <summary>
    /// The names the engine loads levels by: the intro hands over to MainMenu, and the Start button
    /// leads to Level, which is "Level1".
    /// </summary>
    public const string Intro = "Intro", MainMenu = "MainMenu", Level = "Level1";

    public static void Register()
    {
        // Clearing first lets Register run again without doubling entries, and the order of the
        // adds sets each level's index, so Intro is index 0.
        Engine.Levels.Clear();
        Engine.Levels.Add(new Level(Intro, BuildIntro));
        Engine.Levels.Add(new Level(MainMenu, BuildMainMenu));
        Engine.Levels.Add(new Level(Level, BuildLevel));
    }

    public static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        // The parent is set with worldPositionStays false, and the position is then assigned in
        // world space, so the object ends up at the given position whatever its parent.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.position = position;
        return g;
    }

    static GameObject Logo(string name)
    {
        // GUITexture places by viewport, so (0.5, 0.5) is the middle of the screen.
        GameObject g = Make(name, new Vector3(0.5f, 0.5f, 0f));
        g.AddComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        return g;
    }

    public static void BuildIntro()
    {
        IntroScreen intro = Make("IntroScreen", Vector3.zero).AddComponent<IntroScreen>();
        intro.MirerelLogo = Logo("Logo1");
        intro.TORBENIALogo = Logo("Logo2");
        intro.levelName = MainMenu;
    }

    public static ButtonScript MenuButton(string name, ButtonScript.TypeOfButton type, Vector3 at, GameObject parent)
    {
        GameObject g = Make(name, at, parent);
        // Each button gets three sprites named after it, for example "Start", "Start over" and
        // "Start down", while all buttons share the clips "over" and "click".
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        ButtonScript b = g.AddComponent<ButtonScript>();
        b.myType = type;
        b.Over = new Sprite(name + " over");
        b.Down = new Sprite(name + " down");
        b.OverSound = new AudioClip("over");
        b.ClickSound = new AudioClip("click");
        return b;
    }

    // The main menu: its buttons stand in a column at x = 0, each page's buttons at x = 3.
    public static void BuildMainMenu()
    {
        Make("SaveManager", Vector3.zero).AddComponent<SaveManagerScript>();
        MainMenuScript menu = Make("MainMenuLogic", Vector3.zero).AddComponent<MainMenuScript>();
        menu.OptionPage = Make("OptionPage", Vector3.zero);
        menu.CreditPage = Make("CreditPage", Vector3.zero);
        menu.HowToPlayPage = Make("HowToPlayPage", Vector3.zero);
        menu.ConfirmationPage = Make("ConfirmationPage", Vector3.zero);

        // The main column runs from Start at y = 2 down to Quit at y = -2, and Program moves the
        // mouse to (0, 2, 0) to reach Start, whose nextLevelName is Level1.
        MenuButton("Start", ButtonScript.TypeOfButton.MainMenu_StartGame, new Vector3(0, 2, 0), null).nextLevelName = Level;
        MenuButton("HowToPlay", ButtonScript.TypeOfButton.MainMenu_HowToPlay, new Vector3(0, 1, 0), null);
        MenuButton("Option", ButtonScript.TypeOfButton.MainMenu_Option, new Vector3(0, 0, 0), null);
        MenuButton("Credit", ButtonScript.TypeOfButton.MainMenu_Credit, new Vector3(0, -1, 0), null);
        MenuButton("Quit", ButtonScript.TypeOfButton.MainMenu_Quit, new Vector3(0, -2, 0), null);

        // The Option page holds a volume text and three buttons; positions repeat across pages, so
        // VolMinus, Next and Yes all sit at (3, 1, 0).
        Make("Vol_Text", Vector3.zero, menu.OptionPage).AddComponent<GUIText>();
        MenuButton("VolMinus", ButtonScript.TypeOfButton.Option_SFXVolMinus, new Vector3(3, 1, 0), menu.OptionPage);
        MenuButton("VolPlus", ButtonScript.TypeOfButton.Option_SFXVolPlus, new Vector3(3, 0, 0), menu.OptionPage);
        // The tick sits one unit right of the FullScreen button, at (4, -1, 0), and is handed to
        // that button as tick_object.
        MenuButton("FullScreen", ButtonScript.TypeOfButton.Option_FullScreen, new Vector3(3, -1, 0), menu.OptionPage).tick_object = Make("Tick", new Vector3(4, -1, 0), menu.OptionPage);

        GameObject help = menu.HowToPlayPage;
        // The page starts on a sprite named "page 0", the same name as the first entry of Pages.
        help.AddComponent<SpriteRenderer>().sprite = new Sprite("page 0");
        HowToPlayPageScript pages = help.AddComponent<HowToPlayPageScript>();
        pages.Pages = new[] { new Sprite("page 0"), new Sprite("page 1"), new Sprite("page 2") };
        ButtonScript next = MenuButton("Next", ButtonScript.TypeOfButton.Help_Next, new Vector3(3, 1, 0), help);
        ButtonScript prev = MenuButton("Prev", ButtonScript.TypeOfButton.Help_Prev, new Vector3(3, 0, 0), help);
        // Both buttons point at the help page, and the page holds both buttons in turn, so each
        // side can reach the other.
        next.AffectedObject = prev.AffectedObject = help;
        pages.NextBtn = next.gameObject;
        pages.PrevBtn = prev.gameObject;

        MenuButton("Yes", ButtonScript.TypeOfButton.Confirmation_Yes, new Vector3(3, 1, 0), menu.ConfirmationPage);
        // The Credit page gets no button but Close, each of the four pages has its own Close at
        // (3, -2, 0), and the Confirmation page also has Yes above it.
        foreach (GameObject page in new[] { menu.OptionPage, menu.CreditPage, help, menu.ConfirmationPage })
            MenuButton("Close", ButtonScript.TypeOfButton.ClosePage, new Vector3(3, -2, 0), page);
    }

    static T Hud<T>(string name, GameObject parent = null) where T : Component
    {
        // Every HUD object starts at (0.5, 0.5, 0), and the added component comes back so the
        // caller can chain onto its gameObject.
        return Make(name, new Vector3(0.5f, 0.5f, 0f), parent).AddComponent<T>();
    }

    // A prefab whose copies mark the grid cells that a solid collider stands in.
    public static GameObject GridCell()
    {
        GameObject cell = Engine.Prefab("GridCell");
        BoxCollider box = cell.AddComponent<BoxCollider>();
        // A trigger, so the cells never block movement; the box is 0.9 wide and deep and 1 high.
        box.isTrigger = true;
        box.size = new Vector3(0.9f, 1f, 0.9f);
        cell.AddComponent<DetectCollisionObject>();
        return cell;
    }

    public static GameObject Wall(Vector3 at, Vector3 size)
    {
        // The size is the box collider's, centred on the object, so BuildLevel's (1, 3, 1) wall at
        // y = 0.5 spans y = -1 to 2.
        GameObject wall = Make("Wall", at, null, "Wall");
        wall.AddComponent<BoxCollider>().size = size;
        return wall;
    }

    // The player with its scripts, its hands, the main camera and what their Start looks up.
    public static GameObject BuildPlayer(Vector3 at)
    {
        GameObject canvas = Make("Canvas", Vector3.zero);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasUI>();
        GameObject scroll = Make("HealthScroll", Vector3.zero, canvas);
        scroll.AddComponent<Image>();
        scroll.AddComponent<GUIPopUpAndDown>();
        Hud<Image>("HealthBar", canvas).gameObject.AddComponent<HealthGUI>().Top = true;
        Hud<Image>("StaminaBar", canvas).gameObject.AddComponent<ManaGUI>().Top = true;
        for (int i = 1; i <= 5; i++)
            Hud<Image>("ShurikenIcon" + i, canvas).gameObject.AddComponent<ShurikenIconGUIScript>();
        Hud<Text>("Notification Text", canvas).gameObject.AddComponent<NotificationText>();
        Hud<Text>("GUI ActivateObject Text", canvas).gameObject.AddComponent<NotificationText>();
        Hud<Text>("Timer Text", canvas).gameObject.AddComponent<TimerText>();
        // These make "Right Indicator", "Left Indicator", "Top Indicator" and "Bottom Indicator",
        // the four that DamageOnCollide finds by name to show the side a hit came from; they sit
        // outside the canvas.
        foreach (string side in new[] { "Right", "Left", "Top", "Bottom" })
            Hud<GUITexture>(side + " Indicator").gameObject.AddComponent<IndicatorLogic>().time = 1f;
        // HealthScript finds "GUI Fade" by name and fades it out once the player has respawned.
        Fade fade = Hud<GUITexture>("GUI Fade").gameObject.AddComponent<Fade>();
        fade.FadeSpeed = 2f;
        Make("Playertarget", Vector3.zero).AddComponent<MeshRenderer>();

        // DamageOnCollide, DetectionScript and HealthScript find the player by the name "Player",
        // and the tag makes HealthScript start it on playerHealth.
        GameObject player = Make("Player", at, null, "Player");
        player.layer = 8;
        player.AddComponent<CharacterController>();
        player.AddComponent<HealthScript>();
        player.AddComponent<PlayerGUI>();
        player.AddComponent<SlowTime>();
        player.AddComponent<FirstPersonController>();
        player.AddComponent<RespawnScript>();
        player.AddComponent<PlayerStats>();
        player.AddComponent<PlayerReflectScript>();
        FirstPersonShooting shooting = player.AddComponent<FirstPersonShooting>();
        shooting.test_prefab = Engine.Prefab("DeadBody");
        shooting.test_prefab.AddComponent<Rigidbody>();
        Make("DeadCamera", Vector3.zero, shooting.test_prefab).AddComponent<Camera>();
        Engine.MakeAsset(shooting.test_prefab);
        shooting.bullet_prefab = Engine.Prefab("Shuriken");
        // DestroyOnCollide breaks the boss's nodes on the "Bullet" tag, and a deflected enemy
        // bullet takes the same tag.
        shooting.bullet_prefab.tag = "Bullet";
        shooting.bullet_prefab.AddComponent<SphereCollider>().radius = 0.1f;
        shooting.bullet_prefab.AddComponent<Rigidbody>();
        shooting.bullet_prefab.AddComponent<StunGunBulletScript>();

        // The spot is 0.6 above the player's starting position and the camera starts there; both
        // are the player's children, so they follow it.
        GameObject spot = Make("CameraSpot", at + new Vector3(0, 0.6f, 0), player);
        GameObject camera = Make("Main Camera", spot.transform.position, player, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<FPSCameraScript>().FPSCameraTransform = spot.transform;
        // The throwing hand comes first: FirstPersonShooting sets the throw on the first hand it finds.
        foreach (string hand in new[] { "NinjaLH", "NinjaRH" })
        {
            GameObject h = Make(hand, camera.transform.position, camera);
            h.AddComponent<Animator>();
            h.AddComponent<PlayerAnimation>();
            Make("Trail", h.transform.position, h).AddComponent<TrailRenderer>();
        }
        // GameObject.Find picks up the right hand just made, so the sword hangs from NinjaRH; its
        // 0.8 offset is along world z, in front of the camera while the player faces +z as it does
        // at the start.
        GameObject sword = Make("Sword", camera.transform.position + new Vector3(0, 0, 0.8f), GameObject.Find("NinjaRH"), "Sword");
        sword.layer = 12; // a layer that the enemies' sight and the player's aim leave out
        // A trigger tagged "Sword", the tag DestroyOnCollide reacts to.
        sword.AddComponent<BoxCollider>().isTrigger = true;
        sword.AddComponent<SwordHit>();
        return player;
    }

    public static GameParameters BuildGameMode()
    {
        // Named "GameMode" because HealthScript and DamageOnCollide reach GameParameters through
        // that name, and Program reads the gold from its LevelLogic.
        GameObject mode = Make("GameMode", Vector3.zero);
        mode.AddComponent<LevelLogic>();
        GameParameters p = mode.AddComponent<GameParameters>();
        p.playerBaseHealth = 100; p.playerBaseDamage = 2;
        p.GunnerBaseHealth = 4; p.GunnerBaseDamage = 10;
        p.SwordmanBaseHealth = 6; p.SwordmanBaseDamage = 15;
        // The stamina a kill gives back, chosen by tag: killing an "Enemy" at 90 of 100 stamina
        // gives min(90 + 20, 100) = 100.
        p.GainGunnerStamina = 20; p.GainSwordmanStamina = 30;
        return p;
    }

    public static Grid BuildGrid(Vector3 at, int size)
    {
        Grid grid = Make("Grid", at).AddComponent<Grid>();
        grid.toclone = GridCell();
        grid.Grid_X = grid.Grid_Y = size;
        Make("AllGrids", Vector3.zero).AddComponent<AllGrids>().Grids = new System.Collections.Generic.List<Grid> { grid };
        return grid;
    }

    // An enemy with the parts that hits, stuns and deaths look for.
    public static GameObject BuildEnemy(string name, Vector3 at, string tag)
    {
        GameObject enemy = Make(name, at, null, tag);
        // A 0.8 by 2 by 0.8 box, and a kinematic Rigidbody, which physics does not move.
        enemy.AddComponent<BoxCollider>().size = new Vector3(0.8f, 2f, 0.8f);
        enemy.AddComponent<Rigidbody>().isKinematic = true;
        enemy.AddComponent<Animator>();
        // The ragdoll prefab is named after the enemy, so the patroller's is "Enemy Ragdoll".
        enemy.AddComponent<EnemyAnimation>().ragdoll_Prefab = Engine.Prefab(name + " Ragdoll");
        enemy.AddComponent<HealthScript>();
        Make("Body", at, enemy).AddComponent<MeshRenderer>();
        enemy.AddComponent<FindChildWithMesh>();
        GameObject stars = Engine.Prefab("StunStars");
        stars.AddComponent<MeshRenderer>();
        // Three hidden stars at x = -1, 0 and 1 (i - 1 for i = 0, 1, 2), half a unit along z.
        for (int i = 0; i < 3; i++)
            Make("Star", new Vector3(i - 1, 0, 0.5f), stars).AddComponent<MeshRenderer>().enabled = false;
        Engine.MakeAsset(stars);
        stars.AddComponent<RotatingStarScript>();
        enemy.AddComponent<StunnedScript>().stuntext = stars;
        return enemy;
    }

    // An enemy that walks between its two patrol points over the grid.
    public static Patrol BuildPatroller(Vector3 at, Vector3 point1, Vector3 point2)
    {
        // Named "Enemy", which Program finds, but tagged "EnemySwordman", so HealthScript starts
        // it on SwordmanHealth and its death gives back 30 stamina.
        GameObject enemy = BuildEnemy("Enemy", at, "EnemySwordman");
        enemy.AddComponent<PathFinder>();
        Make("PatrolPoint1", point1, enemy);
        Make("PatrolPoint2", point2, enemy);
        Patrol patrol = enemy.AddComponent<Patrol>();
        patrol.EnemyType = EnemyTypes.PatrolMelee;
        patrol.startState = States.Patrol1;
        patrol.MoveSpeed = 300f;
        patrol.TurnSpeed = 10f;
        patrol.DetectionRadius = 6f;
        patrol.ChaseRange = 3f;
        return patrol;
    }

    public static void BuildLevel()
    {
        BuildGameMode();
        BuildPlayer(new Vector3(5, 1, -4));
        BuildGrid(new Vector3(0, -0.6f, -6), 16);
        // The wall at x = 4 stands on the straight line from the patroller's first point (1, 1, 5)
        // to its second (8, 1, 5).
        Wall(new Vector3(4, 0.5f, 5), new Vector3(1, 3, 1));
        // The coin is 3 units straight ahead of the player's start at (5, 1, -4).
        GameObject coin = Make("Coin", new Vector3(5, 1, -1));
        coin.AddComponent<SphereCollider>().isTrigger = true;
        coin.AddComponent<MoneyScript>();
        // particleEffect is a non-public instance field of MoneyScript, so it is set through
        // reflection after the component is added.
        typeof(MoneyScript).GetField("particleEffect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(coin.GetComponent<MoneyScript>(), Engine.Prefab("Sparkle"));
        BuildPatroller(new Vector3(1, 1, 5), new Vector3(1, 1, 5), new Vector3(8, 1, 5));
    }
}
