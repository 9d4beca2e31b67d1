// Looking and activating, switches and events, assassination, lights and level pieces.
// The player stands at (5, 1, -4) facing +z.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Shared builders for the tests below. Each test here calls Start first, then adds pieces at
/// positions chosen relative to the player at (5, 1, -4) facing +z, so a piece at z = -2 stands two
/// units ahead.
/// </summary>
public static class Pieces
{
    /// <summary>
    /// Every condition and every result of the rule points at the same obj, taking its status or
    /// action codes in array order. For example, Rule(door, {2, 4}, {1}) yields two conditions and
    /// one result, all on door, and an empty array leaves its list empty. A rule that must act on a
    /// second object needs that result added afterwards, as the puzzle room test does.
    /// </summary>
    public static ConditionResultScript.Condition_Result Rule(GameObject obj, int[] conditions, int[] results)
    {
        // Both lists are created here because the loops below only add to them.
        ConditionResultScript.Condition_Result rule = new ConditionResultScript.Condition_Result
        {
            conditions = new List<ConditionResultScript.Condition>(),
            results = new List<ConditionResultScript.Result>()
        };
        foreach (int c in conditions) rule.conditions.Add(new ConditionResultScript.Condition { obj = obj, status = c });
        foreach (int r in results) rule.results.Add(new ConditionResultScript.Result { obj = obj, action = r });
        return rule;
    }

    // A door across the player's way with one leaf that stands in the grid; activating it opens it
    // when it is closed and unlocked, and says it is locked when it is locked.
    public static DoorScript Door(Vector3 at)
    {
        // The root carries the DoorScript and the leaf is its child at the same spot, so tests
        // reach the leaf as "Door/Leaf" and the locks as "Door/Lock1" and "Door/Lock2".
        GameObject door = Levels.Make("Door", at, null, "Door");
        GameObject leaf = Levels.Make("Leaf", at, door);
        // The leaf starts in the Closed state; tests that need an open door move the animator to
        // Opened by hand.
        leaf.AddComponent<Animator>().Play("Closed");
        leaf.AddComponent<BoxCollider>().size = new Vector3(1f, 3f, 0.5f);
        // The tests read this door's cell through the grid's isWall, which must report a wall
        // while the door is shut and not while it is open.
        leaf.AddComponent<ModifyGrid>();
        leaf.AddComponent<Door_Single_Script>();
        leaf.AddComponent<InteractableObject>();
        DoorScript script = door.AddComponent<DoorScript>();
        Play.Set(script, "lock1", Levels.Make("Lock1", at, door));
        Play.Set(script, "lock2", Levels.Make("Lock2", at, door));
        // The rules sit on the leaf, which carries the InteractableObject, yet their conditions
        // and results all name the root, so activating the leaf is answered by the DoorScript.
        ConditionResultScript rules = leaf.AddComponent<ConditionResultScript>();
        rules.interact_Condition_Result = new List<ConditionResultScript.Condition_Result>
        {
            Rule(door, new[] { 2, 4 }, new[] { 1 }),
            Rule(door, new[] { 3 }, new[] { 5 }),
        };
        // The per-frame rule list is set but left empty, so only activation drives the door.
        rules.update_Condition_Result = new List<ConditionResultScript.Condition_Result>();
        return script;
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the level's Enemy and Coin are still
    /// present until the next frame runs; removing them leaves only the pieces each test builds.
    /// </summary>
    public static void Start()
    {
        Play.Start(Levels.Level);
        Object.Destroy(GameObject.Find("Enemy"));
        Object.Destroy(GameObject.Find("Coin"));
    }

    public static SeeActivateObject Eyes()
    {
        // The eyes sit at the origin as a trigger sphere of radius 2, and the player object is
        // handed to them directly; the door and lever tests need them for the prompt.
        GameObject eyes = Levels.Make("Eyes", Vector3.zero);
        eyes.AddComponent<SphereCollider>().radius = 2f;
        eyes.GetComponent<SphereCollider>().isTrigger = true;
        SeeActivateObject see = eyes.AddComponent<SeeActivateObject>();
        see.PlayerObject = GameObject.Find("Player");
        // Flipping 1 << 12 sets every bit but bit 12, so the mask covers every layer except layer
        // 12.
        see.layermask = ~(1 << 12);
        return see;
    }

    // The player presses Activate at a switch just in front of it that switches the affected object.
    public static void ActivateSwitchOf(GameObject affected)
    {
        Transform player = GameObject.Find("Player").transform;
        // With the player at (5, 1, -4) facing +z, the switch lands at (5, 1, -1.8). It follows
        // the player's current position, so in the platform test it lands ahead of wherever the
        // platform has carried the player.
        GameObject button = Levels.Make("Switch", player.position + player.forward * 2.2f);
        button.AddComponent<BoxCollider>();
        button.AddComponent<ActivateObject>().affectedObject = affected;
        // One frame passes before the press, so the new switch has run once before it is
        // activated.
        Engine.Frame();
        Play.PressButton("Activate");
    }

    /// <summary>
    /// Reads the text the game writes its prompts and messages into; the tests compare it with
    /// exact strings.
    /// </summary>
    public static string Notice { get { return GameObject.Find("Notification Text").GetComponent<Text>().text; } }
}

public class ActivatingTests
{
    [Fact]
    public void LookingAtADoorPromptsAndActivatingOpensItAndFreesItsCells()
    {
        Pieces.Start();
        // The door stands at z = -2, two units ahead of the player; the returned script is not
        // used by this test.
        DoorScript door = Pieces.Door(new Vector3(5, 0.5f, -2));
        Pieces.Eyes();
        // After 0.3 seconds the door's cell reads as a wall and the prompt shows.
        Engine.Run(0.3f);
        Grid grid = GameObject.Find("Grid").GetComponent<Grid>();
        Assert.True(grid.isWall(5, 4));
        Assert.Equal("Press E to Activate", Pieces.Notice);
        // The press reaches the leaf's interact rules; afterwards the leaf must be open, its
        // collider off and its cell no longer a wall.
        Play.PressButton("Activate");
        GameObject leaf = GameObject.Find("Door/Leaf");
        Assert.True(leaf.GetComponent<Animator>().GetBool("Open"));
        Assert.False(leaf.GetComponent<BoxCollider>().enabled);
        Assert.False(grid.isWall(5, 4));
    }

    [Fact]
    public void ALockedDoorSaysSoAndStaysShutAndTheConditionsStopAtTheFirstUnmet()
    {
        Pieces.Start();
        DoorScript door = Pieces.Door(new Vector3(5, 0.5f, -2));
        // Locking before the first frame means the door is already locked when the eyes first see
        // it.
        door.isLocked = true;
        Pieces.Eyes();
        Engine.Run(0.3f);
        Play.PressButton("Activate");
        GameObject leaf = GameObject.Find("Door/Leaf");
        Assert.False(leaf.GetComponent<Animator>().GetBool("Open"));
        Assert.Equal("The Door is Locked", Pieces.Notice);
        // Lock1 must stay active on a locked door.
        Assert.True(GameObject.Find("Door/Lock1").activeSelf);
        // After a further 0.1 seconds the message must still be the locked one, not replaced by
        // the plain prompt.
        Engine.Run(0.1f);
        Assert.Equal("The Door is Locked", Pieces.Notice);
    }

    [Fact]
    public void ADoorClosesOnlyOnceItHasOpened()
    {
        Pieces.Start();
        DoorScript door = Pieces.Door(new Vector3(5, 0.5f, -2));
        // No eyes are made here; the door is driven straight through ResultOne and ResultTwo.
        Engine.Run(0.3f);
        GameObject leaf = GameObject.Find("Door/Leaf");
        Grid grid = GameObject.Find("Grid").GetComponent<Grid>();
        // Closing a door that is still in the Closed state must do nothing, so no sound is played.
        door.ResultTwo();
        Assert.Empty(AudioSource.Played);
        // The first ResultOne plays one sound; repeating it while the animator shows Opening must
        // add none, so the sound list holds exactly one entry.
        door.ResultOne();
        leaf.GetComponent<Animator>().Play("Opening");
        door.ResultOne();
        Assert.Single(AudioSource.Played);
        leaf.GetComponent<Animator>().Play("Opened");
        // Only from the Opened state does ResultTwo close the door, clearing the Open flag,
        // turning the collider back on and marking the cell as a wall again.
        door.ResultTwo();
        Assert.False(leaf.GetComponent<Animator>().GetBool("Open"));
        Assert.True(leaf.GetComponent<BoxCollider>().enabled);
        Assert.True(grid.isWall(5, 4));
    }

    [Fact]
    public void AHiddenWordShowsNoPrompt()
    {
        Pieces.Start();
        // The lever stands two units ahead of the player at y = 1.5.
        GameObject lever = Levels.Make("Lever", new Vector3(5, 1.5f, -2));
        lever.AddComponent<Animator>();
        lever.AddComponent<BoxCollider>();
        lever.AddComponent<InteractableObject>();
        LevelSwitchObject sw = lever.AddComponent<LevelSwitchObject>();
        ConditionResultScript rules = lever.AddComponent<ConditionResultScript>();
        // One rule on the lever itself, with one condition and two results.
        rules.interact_Condition_Result = new List<ConditionResultScript.Condition_Result> { Pieces.Rule(lever, new[] { 2 }, new[] { 2, 3 }) };
        rules.update_Condition_Result = new List<ConditionResultScript.Condition_Result>();
        Pieces.Eyes();
        Engine.Run(0.3f);
        // CheckTwo holds before the press; after it, CheckOne holds and the lever's word is
        // hidden.
        Assert.True(sw.CheckTwo());
        Assert.Equal("Press E to Activate", Pieces.Notice);
        Play.PressButton("Activate");
        Assert.True(sw.CheckOne());
        Assert.False(lever.GetComponent<InteractableObject>().getWordVisible());
        // The notice is blanked by hand, so the empty check after 0.3 seconds shows that nothing
        // wrote the prompt back for the hidden word.
        GameObject.Find("Notification Text").GetComponent<Text>().text = "";
        Engine.Run(0.3f);
        Assert.Equal("", Pieces.Notice);
    }

    [Fact]
    public void APuzzleRoomOpensItsDoorOnceTheEnemiesItSpawnedAreDead()
    {
        Pieces.Start();
        DoorScript door = Pieces.Door(new Vector3(5, 0.5f, -2));
        GameObject room = Levels.Make("PuzzleRoom", Vector3.zero);
        PuzzleRoomManagerScript manager = room.AddComponent<PuzzleRoomManagerScript>();
        // The manager starts out counting one enemy, the one the spawner below will create.
        manager.EnemyInRoom = 1;
        ConditionResultScript rules = room.AddComponent<ConditionResultScript>();
        rules.interact_Condition_Result = new List<ConditionResultScript.Condition_Result>();
        // Rule points its results at the room, so the result that opens the door is appended
        // separately with the door as its target.
        ConditionResultScript.Condition_Result rule = Pieces.Rule(room, new[] { 1 }, new int[0]);
        rule.results.Add(new ConditionResultScript.Result { obj = door.gameObject, action = 1 });
        // This rule is in the per-frame list, so it is checked every frame rather than on
        // activation.
        rules.update_Condition_Result = new List<ConditionResultScript.Condition_Result> { rule };

        // The smoke is at (8, 1, 6), and the spawned enemy is expected at (8, 0, 6), one unit
        // lower.
        GameObject smoke = Levels.Make("Smoke", new Vector3(8, 1, 6));
        smoke.AddComponent<ParticleSystem>();
        EnemySmokeParticle spawner = smoke.AddComponent<EnemySmokeParticle>();
        GameObject prefab = Levels.BuildEnemy("Spawned", Vector3.zero, "Enemy");
        prefab.AddComponent<PathFinder>();
        prefab.AddComponent<Patrol>().EnemyType = EnemyTypes.StaticRanged;
        // The built enemy is registered as an asset and then handed to the spawner as EnemySpawn,
        // with the room handed over as currentRoom.
        Engine.MakeAsset(prefab);
        Play.Set(spawner, "EnemySpawn", prefab);
        Play.Set(spawner, "currentRoom", room);
        Engine.Run(0.3f);
        // Nothing has been spawned or killed yet, so the door stays shut.
        Assert.False(GameObject.Find("Door/Leaf").GetComponent<Animator>().GetBool("Open"));

        spawner.ResultOne();
        GameObject spawned = GameObject.Find("Spawned(Clone)");
        Assert.Equal(new Vector3(8, 0, 6), spawned.transform.position);
        // A StaticRanged enemy must start in Stay_and_Shoot.
        Assert.Equal(States.Stay_and_Shoot, spawned.GetComponent<Patrol>().state);
        Engine.Run(0.1f);
        Assert.False(GameObject.Find("Door/Leaf").GetComponent<Animator>().GetBool("Open"));
        // Setting health to 0 must, within 0.1 seconds, lower the room's count to 0, which meets
        // the room's rule and opens the door.
        spawned.GetComponent<HealthScript>().health = 0;
        Engine.Run(0.1f);
        Assert.Equal(0, manager.EnemyInRoom);
        Assert.True(GameObject.Find("Door/Leaf").GetComponent<Animator>().GetBool("Open"));
    }

    [Fact]
    public void ATrapShotHurtsThePlayerAndEndsOnTheWall()
    {
        Pieces.Start();
        // The trap stands at (5, 1, 2), six units ahead of the player.
        GameObject trap = Levels.Make("Trap", new Vector3(5, 1, 2));
        ProjectileTrap shooter = trap.AddComponent<ProjectileTrap>();
        GameObject bullet = Engine.Prefab("Dart");
        bullet.AddComponent<SphereCollider>().radius = 0.1f;
        bullet.AddComponent<Rigidbody>();
        Play.Set(shooter, "bullet", bullet);
        // At 10 units per second, a dart aimed at the player covers the six units in about 0.6
        // seconds, within the one-second run.
        Play.Set(shooter, "bulletSpeed", 10f);
        Play.Set(shooter, "aimTowardPlayer", true);
        // One frame passes before firing, so the trap has run once first.
        Engine.Frame();
        shooter.ResultOne();
        Engine.Run(1f);
        // The hit leaves the player at 90 health, and the dart must be gone afterwards.
        Assert.Equal(90, GameObject.Find("Player").GetComponent<HealthScript>().health);
        Assert.Null(GameObject.Find("Dart(Clone)"));
        // Facing +x with aiming off sends the next dart away from the player toward the wall at x
        // = 8, three units off and reached in about 0.3 seconds. The dart must vanish there and
        // the health must not change.
        trap.transform.forward = Vector3.right;
        Levels.Wall(new Vector3(8, 1, 2), new Vector3(1, 3, 3));
        Play.Set(shooter, "aimTowardPlayer", false);
        shooter.ResultOne();
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("Dart(Clone)"));
        Assert.Equal(90, GameObject.Find("Player").GetComponent<HealthScript>().health);
    }

    [Fact]
    public void ResultsSpawnGoldHideObjectsGiveTheSwordAndStartAPatrol()
    {
        Pieces.Start();
        GameObject chest = Levels.Make("Chest", new Vector3(1, 1, 1));
        // The chest's particles last 0.5 seconds; after the first one-second run they must not be
        // playing.
        chest.AddComponent<ParticleSystem>().duration = 0.5f;
        GoldSpawner gold = chest.AddComponent<GoldSpawner>();
        Play.Set(gold, "goldSpawn", Engine.Prefab("Gold"));
        HideObjectWhenActivated hide = chest.AddComponent<HideObjectWhenActivated>();
        hide.obj = Levels.Make("Cover", Vector3.zero);
        TutorialRHHand hand = chest.AddComponent<TutorialRHHand>();
        // TutorialRHHand gets the NinjaRH object as its sword, and NinjaRH's PlayerAnimation gets
        // the scene's Sword object. Both are looked up before any frame runs, while Sword can
        // still be found.
        hand.sword = GameObject.Find("NinjaRH");
        GameObject.Find("NinjaRH").GetComponent<PlayerAnimation>().sword_prefab = GameObject.Find("Sword");
        // The guard patrols from (2, 1, 2) to (2, 1, 7) and starts Idle, so it must stay put until
        // woken.
        Patrol guard = Levels.BuildPatroller(new Vector3(2, 1, 2), new Vector3(2, 1, 2), new Vector3(2, 1, 7));
        guard.startState = States.Idle;
        Enemy_InteractableScript wake = guard.gameObject.AddComponent<Enemy_InteractableScript>();
        Engine.Run(1f);
        Assert.False(chest.GetComponent<ParticleSystem>().isPlaying);
        // GameObject.Find returns only active objects, so after the first run the Sword is either
        // hidden or gone, and CheckOne holds.
        Assert.Null(GameObject.Find("Sword"));
        Assert.True(hand.CheckOne());

        // The four results are fired by hand, one after another.
        gold.ResultOne();
        hide.ResultOne();
        hand.ResultOne();
        wake.ResultOne();
        Assert.True(chest.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("Gold(Clone)").transform.position);
        // Cover must be hidden or destroyed, the Sword back in the scene and CheckOne false.
        Assert.Null(GameObject.Find("Cover"));
        Assert.NotNull(GameObject.Find("Sword"));
        Assert.False(hand.CheckOne());
        Engine.Run(1.5f);
        // Once woken, the guard must be past z = 4 on its way toward z = 7 after 1.5 seconds.
        Assert.True(guard.transform.position.z > 4f);
    }

    [Fact]
    public void ALockdownShutsItsDoorsAndEndsByItsSwitchOrThePlayersDeath()
    {
        Pieces.Start();
        // The door stands at z = 4 and its leaf is put into Opened, so the lockdown has an open
        // door to shut.
        DoorScript door = Pieces.Door(new Vector3(5, 0.5f, 4));
        GameObject.Find("Door/Leaf").GetComponent<Animator>().Play("Opened");
        // The zone at (5, 1, -1) with depth 2 spans z = -2 to 0, just in front of the player.
        GameObject zone = Levels.Make("LockZone", new Vector3(5, 1, -1), null, "Trap");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.GetComponent<BoxCollider>().size = new Vector3(1, 3, 2);
        zone.AddComponent<AffectedBySwitch>();
        zone.AddComponent<OnEnter_LockDoor>().Door_ToBeLocked = new List<GameObject> { door.gameObject };
        Engine.Run(0.2f);
        // Holding Vertical walks the player forward along +z into the zone; the axis is released
        // after 0.6 seconds.
        Input.SetAxis("Vertical", 1f);
        Engine.Run(0.6f);
        Input.SetAxis("Vertical", 0f);
        // Entering the zone locks the door and closes it.
        Assert.True(door.isLocked);
        Assert.False(GameObject.Find("Door/Leaf").GetComponent<Animator>().GetBool("Open"));
        // Activating a switch whose affected object is the zone ends the lockdown and unlocks the
        // door.
        Pieces.ActivateSwitchOf(zone);
        Assert.False(door.isLocked);

        GameObject player = GameObject.Find("Player");
        // The player is moved out and back in, each for 0.2 seconds, so the zone sees a fresh
        // entry and locks the door again.
        player.transform.position = new Vector3(5, 1, -4);
        Engine.Run(0.2f);
        player.transform.position = new Vector3(5, 1, -1);
        Engine.Run(0.2f);
        Assert.True(door.isLocked);
        // The player's death ends the lockdown within one frame.
        player.GetComponent<HealthScript>().health = 0;
        Engine.Frame();
        Assert.False(door.isLocked);
    }

    [Fact]
    public void StandingOnTheFarSideKeepsADoorLocked()
    {
        Pieces.Start();
        DoorScript door = Pieces.Door(new Vector3(5, 0.5f, 4));
        // The far-side trigger is a child of the door, placed half a unit ahead of the player at
        // (5, 1, -3.5). While the player is there the door is locked, and once the player is moved
        // to (0, 1, -8) it unlocks within 0.1 seconds.
        GameObject side = Levels.Make("FarSide", new Vector3(5, 1, -3.5f), door.gameObject);
        side.AddComponent<BoxCollider>().isTrigger = true;
        side.AddComponent<PreventDoorOpeningFromThisSide>();
        Engine.Run(0.1f);
        Assert.True(door.isLocked);
        GameObject.Find("Player").transform.position = new Vector3(0, 1, -8);
        Engine.Run(0.1f);
        Assert.False(door.isLocked);
    }
}

public class SwitchAndEventTests
{
    /// <summary>
    /// Each platform is a 2 by 2 by 2 trigger that the tests stop by a switch or start by an event.
    /// With dist 1 and totalTime 1, it swings one unit to either side of where it starts, at two
    /// units per second.
    /// </summary>
    static MovingPlatform Platform(Vector3 at)
    {
        GameObject g = Levels.Make("Platform", at, null, "MovingPlatform");
        g.AddComponent<BoxCollider>().isTrigger = true;
        g.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        g.AddComponent<AffectedBySwitch>();
        g.AddComponent<AffectedByEvent>();
        MovingPlatform p = g.AddComponent<MovingPlatform>();
        p.dir = Vector3.right;
        p.dist = 1f;
        p.totalTime = 1f;
        return p;
    }

    [Fact]
    public void APlatformTurnsAtItsEndsCarriesThePlayerAndItsSwitchStopsIt()
    {
        Pieces.Start();
        // This platform starts under the player at (5, 1, -4), so the player rides it.
        MovingPlatform platform = Platform(new Vector3(5, 1, -4));
        MovingPlatform leftward = Platform(new Vector3(12, 1, 20));
        leftward.dir = Vector3.left;
        Engine.Run(0.5f);
        // After 0.5 seconds it reaches x = 6, one unit along dir, and carries the player there;
        // the second platform, sent left from 12, is at 11.
        Assert.Equal(6f, platform.transform.position.x, 1);
        Assert.Equal(11f, leftward.transform.position.x, 1);
        Assert.Equal(6f, GameObject.Find("Player").transform.position.x, 1);
        Engine.Run(1f);
        // One second later it has turned at x = 6 and travelled two units back to x = 4, with the
        // player; the leftward one has turned at 11 and reached 13.
        Assert.Equal(4f, platform.transform.position.x, 1);
        Assert.Equal(4f, GameObject.Find("Player").transform.position.x, 1);
        Assert.Equal(13f, leftward.transform.position.x, 1);
        Pieces.ActivateSwitchOf(platform.gameObject);
        // After the switch, the affected platform must stay exactly where it is, while the other,
        // turning back from 13, keeps moving to below 12.5.
        float x = platform.transform.position.x;
        Engine.Run(0.5f);
        Assert.Equal(x, platform.transform.position.x);
        Assert.True(leftward.transform.position.x < 12.5f);
    }

    [Fact]
    public void DestroyAllWaitsForTheLastObjectThenActs()
    {
        Pieces.Start();
        MovingPlatform platform = Platform(new Vector3(1, 1, 8));
        // The platform starts switched off and waits for the event.
        platform.ActivatedAtStart = false;
        GameObject a = Levels.Make("A", Vector3.zero), b = Levels.Make("B", Vector3.zero);
        EventHandler handler = Levels.Make("Event", Vector3.zero).AddComponent<EventHandler>();
        // The handler watches a and b and acts on the platform once both are destroyed.
        handler.List_ConditionObjects = new List<GameObject> { a, b };
        handler.List_AffectedObjects = new List<GameObject> { platform.gameObject };
        Engine.Run(0.2f);
        // Destroy takes effect at the end of a frame, so each check follows a 0.2-second run; with
        // only a destroyed, the platform stays disabled.
        Object.Destroy(a);
        Engine.Run(0.2f);
        Assert.False(platform.enabled);
        Object.Destroy(b);
        Engine.Run(0.2f);
        // Once b is gone too, the platform is enabled, and 0.3 seconds later it has moved past x =
        // 1.2.
        Assert.True(platform.enabled);
        Engine.Run(0.3f);
        Assert.True(platform.transform.position.x > 1.2f);
    }

    [Fact]
    public void ActivatingAnActivateObjectInReachShowsItsTextAndActs()
    {
        Pieces.Start();
        // The target is two units ahead of the player, and its ActivateObject acts on itself.
        GameObject target = Levels.Make("Target", new Vector3(5, 1, -2));
        target.AddComponent<BoxCollider>();
        target.AddComponent<AssassinTarget>();
        target.AddComponent<ActivateObject>().affectedObject = target;
        Engine.Run(0.1f);
        // The prompt appears in "GUI ActivateObject Text", not the notification text.
        Assert.Equal("Press E to Activate", GameObject.Find("GUI ActivateObject Text").GetComponent<Text>().text);
        Play.PressButton("Activate");
        Engine.Run(0.5f);
        // Unity's overloaded equality reports a destroyed object as equal to null while the C#
        // reference stays set, so this compares with == rather than Assert.Null.
        Assert.True(target == null);
    }
}

public class AssassinationTests
{
    /// <summary>
    /// Builds an AssassinEvent around target with bare win and lose screen objects, a clock
    /// carrying a GUIText for the remaining time, and a time limit of the given seconds.
    /// </summary>
    static AssassinEvent Mission(GameObject target, float seconds)
    {
        AssassinEvent mission = Levels.Make("Mission", Vector3.zero).AddComponent<AssassinEvent>();
        mission.assassinTarget = target;
        mission.winScreen = Levels.Make("Win", Vector3.zero);
        mission.loseScreen = Levels.Make("Lose", Vector3.zero);
        mission.TimeText = Levels.Make("Clock", Vector3.zero);
        mission.TimeText.AddComponent<GUIText>();
        mission.LoseTimer = seconds;
        return mission;
    }

    [Fact]
    public void TheMissionIsWonWhenTheActivatedTargetShrinksAway()
    {
        Pieces.Start();
        GameObject target = Levels.Make("Target", new Vector3(5, 1, -2));
        target.AddComponent<BoxCollider>();
        AssassinTarget doomed = target.AddComponent<AssassinTarget>();
        AssassinEvent mission = Mission(target, 125f);
        Engine.Run(1f);
        // With 125 seconds set and one second gone, 124 remain, shown as 02 minutes 04 seconds.
        Assert.Equal("Time  02 : 04", mission.TimeText.guiText.text);
        // The target is activated by hand. One frame later its scale must be 0.9, and 0.3 seconds
        // after that the mission is won and the game paused.
        doomed.Activated();
        Engine.Frame();
        Assert.Equal(0.9f, target.transform.localScale.x, 3);
        Engine.Run(0.3f);
        Assert.True(mission.winScreen.activeSelf);
        Assert.False(mission.loseScreen.activeSelf);
        Assert.True(GameObject.Find("Player").GetComponent<PlayerGUI>().GetPauseGame());
    }

    [Fact]
    public void TheMissionIsLostWhenTheClockRunsOut()
    {
        Pieces.Start();
        // The target here has no components and is never activated.
        AssassinEvent mission = Mission(Levels.Make("Target", new Vector3(1, 1, 1)), 2f);
        // With a 2-second limit, nothing is lost at 1.5 seconds; by 2.5 the lose screen shows, the
        // win screen does not, and time is stopped.
        Engine.Run(1.5f);
        Assert.False(mission.loseScreen.activeSelf);
        Engine.Run(1f);
        Assert.True(mission.loseScreen.activeSelf);
        Assert.False(mission.winScreen.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }
}

public class LightAndPieceTests
{
    [Fact]
    public void ARoomsTriggerSwitchesItsLights()
    {
        Pieces.Start();
        // Two rooms are built with one lamp each; entry i of LightsRoom holds lamp i.
        LightController lights = Levels.Make("Lights", Vector3.zero).AddComponent<LightController>();
        lights.LightsRoom = new List<LightController.ListOfLight>();
        List<Light> all = new List<Light>();
        for (int room = 0; room < 2; room++)
        {
            LightController.ListOfLight list = new LightController.ListOfLight { listLight = new List<Light>() };
            Light lamp = Levels.Make("Lamp" + room, Vector3.zero).AddComponent<Light>();
            list.listLight.Add(lamp);
            all.Add(lamp);
            lights.LightsRoom.Add(list);
        }
        GameObject door = Levels.Make("RoomDoor", new Vector3(5, 1, -2));
        door.AddComponent<BoxCollider>().isTrigger = true;
        OnCollisionWithCollider_TurnOnLight turnOn = door.AddComponent<OnCollisionWithCollider_TurnOnLight>();
        Play.Set(turnOn, "LightController", lights.gameObject);
        // roomNumber has one flag per room, and entering this trigger must leave room 0's lamp off
        // and turn room 1's on.
        turnOn.roomNumber = new[] { false, true };
        Engine.Frame();
        // After one frame both lamps are off.
        Assert.False(all[0].enabled || all[1].enabled);
        // The player walks forward into the trigger at z = -2.
        Input.SetAxis("Vertical", 1f);
        Engine.Run(0.5f);
        Assert.False(all[0].enabled);
        Assert.True(all[1].enabled);
    }

    [Fact]
    public void TexturesTileWithTheScale()
    {
        Pieces.Start();
        GameObject wall = Levels.Make("TiledWall", Vector3.zero);
        // The wall's texture scale takes its y and z scale, so (1, 3, 4) gives (3, 4), and
        // rescaling to (1, 5, 2) gives (5, 2) on the next frame.
        wall.transform.localScale = new Vector3(1, 3, 4);
        wall.AddComponent<MeshRenderer>();
        wall.AddComponent<TextureTiling>();
        GameObject ground = Levels.Make("TiledGround", Vector3.zero);
        // The ground's texture scale takes four times its x and z scale, so (2, 1, 3) gives (8,
        // 12).
        ground.transform.localScale = new Vector3(2, 1, 3);
        ground.AddComponent<MeshRenderer>();
        ground.AddComponent<TextureTilingGround>();
        Engine.Frame();
        Assert.Equal(new Vector2(3, 4), (Vector2)(Vector3)wall.renderer.material.mainTextureScale);
        Assert.Equal(new Vector3(8, 12, 0), (Vector3)ground.renderer.material.mainTextureScale);
        wall.transform.localScale = new Vector3(1, 5, 2);
        Engine.Frame();
        Assert.Equal(new Vector3(5, 2, 0), (Vector3)wall.renderer.material.mainTextureScale);
    }

    [Fact]
    public void DebrisTurnsIntoATriggerThenGoes()
    {
        Pieces.Start();
        GameObject debris = Levels.Make("Debris", new Vector3(1, 1, 1));
        debris.AddComponent<BoxCollider>();
        debris.AddComponent<OffCollisionAndDestroy>();
        // The debris must still be solid at 4.9 seconds, a trigger by 5.1 seconds and destroyed by
        // 7.7 seconds; the last check uses == null as in the activation test.
        Engine.Run(4.9f);
        Assert.False(debris.collider.isTrigger);
        Engine.Run(0.2f);
        Assert.True(debris.collider.isTrigger);
        Engine.Run(2.6f);
        Assert.True(debris == null);
    }

    [Fact]
    public void AnEffectFollowsThePlayerUntilItDies()
    {
        Pieces.Start();
        GameObject effect = Levels.Make("Aura", Vector3.zero);
        // The effect's particles last 1 second.
        effect.AddComponent<ParticleSystem>().duration = 1f;
        effect.AddComponent<ParticleEffect_FollowPlayerUntilDead>();
        Engine.Run(0.5f);
        // After 0.5 seconds the effect sits at the player's x and z with y = -0.2; after 1.5
        // seconds in all it is destroyed.
        Assert.Equal(new Vector3(5, -0.2f, -4), effect.transform.position);
        Engine.Run(1f);
        Assert.True(effect == null);
    }

    [Fact]
    public void SetActiveOnRunSwitchesItsObjectsOnAndTheCanvasFollowsItsCamera()
    {
        Pieces.Start();
        GameObject hidden = Levels.Make("Hidden", Vector3.zero);
        hidden.SetActive(false);
        // The switcher's list holds the inactive object, which must be active one frame later.
        Levels.Make("Switcher", Vector3.zero).AddComponent<SetActiveOnRun>().l_Gameobject = new List<GameObject> { hidden };
        Engine.Frame();
        Assert.True(hidden.activeSelf);
        // ChangeCamera and ChangeDist must set the Canvas's worldCamera and planeDistance.
        CanvasUI canvas = GameObject.Find("Canvas").GetComponent<CanvasUI>();
        canvas.ChangeCamera(Camera.main);
        canvas.ChangeDist(0.4f);
        Assert.Equal(Camera.main, canvas.GetComponent<Canvas>().worldCamera);
        Assert.Equal(0.4f, canvas.GetComponent<Canvas>().planeDistance);
    }
}
