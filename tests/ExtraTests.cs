// The smaller HUD pieces, the cameras, turning items, forced deaths and slow-time trails.
// The player stands at (5, 1, -4) facing +z.
using UnityEngine;
using Xunit;

public class HudPieceTests
{
    /// <summary>
    /// The gold text is expected to read "2/6 Gold" after 0.6 seconds with PlayerMoney set to 2, so
    /// the number before the slash follows the money and the 6 after it is not set by this test.
    /// </summary>
    [Fact]
    public void GoldCountEffectNamesHelpAndCrosshairFollowThePlayer()
    {
        Pieces.Start();
        GameObject gold = Levels.Make("Gold Text", Vector3.zero);
        gold.AddComponent<GUIText>();
        gold.AddComponent<CollectibleGUI>();
        gold.AddComponent<HudScript>();
        GameObject help = Levels.Make("Help", Vector3.zero);
        help.AddComponent<MeshRenderer>();
        help.AddComponent<TempHelp>();
        GameObject crosshair = Levels.Make("Crosshair", Vector3.zero);
        crosshair.AddComponent<CrosshairScale>();
        GameObject.Find("Player").GetComponent<PlayerStats>().PlayerMoney = 2;
        Engine.Run(0.6f);
        Assert.Equal("2/6 Gold", gold.guiText.text);
        Assert.False(help.renderer.enabled);
        // Alpha3 and then Escape are pressed before the check, and the help renderer, hidden until
        // now, is expected to be shown after them.
        Play.Press(KeyCode.Alpha3);
        Play.Press(KeyCode.Escape);
        Assert.True(help.renderer.enabled);
        // Fire1 is held for half a second, which should grow the crosshair past 1.05 in x. Two
        // frames after release the scale must equal Vector3.one exactly, so it must come back
        // within two frames rather than ease off slowly.
        Input.SetButton("Fire1", true);
        Engine.Run(0.5f);
        Input.SetButton("Fire1", false);
        Assert.True(crosshair.transform.localScale.x > 1.05f);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(Vector3.one, crosshair.transform.localScale);
        // With HudScript turned off, Alpha1 is pressed and the gold text must still read "2/6
        // Gold".
        gold.GetComponent<HudScript>().enabled = false;
        Play.Press(KeyCode.Alpha1);
        Assert.Equal("2/6 Gold", gold.guiText.text);
    }

    [Fact]
    public void TheTrailingHealthBarFollowsAfterItsDelay()
    {
        Pieces.Start();
        UnityEngine.UI.Image trail = Levels.Make("Trail Bar", Vector3.zero).AddComponent<UnityEngine.UI.Image>();
        // The delay is 0.5 seconds. After 40 damage and only 0.3 seconds the trail is still full
        // at 1. After 15 more seconds it must reach 0.125 + 0.6 * 0.875 = 0.65, where 0.6 is the
        // health left out of 100 and 0.125 is the bar's empty point.
        trail.gameObject.AddComponent<HealthGUI>().delay = 0.5f;
        Engine.Frame();
        GameObject.Find("Player").GetComponent<HealthScript>().HealthDec(40);
        Engine.Run(0.3f);
        Assert.Equal(1f, trail.fillAmount);
        Engine.Run(15f);
        Assert.Equal(0.125f + 0.6f * 0.875f, trail.fillAmount, 3);
    }
}

public class CameraTests
{
    [Fact]
    public void MouseYLooksUpAndDownWithinItsLimits()
    {
        Pieces.Start();
        Engine.Run(1f);
        Transform camera = Camera.main.transform;
        // A Mouse Y of -2 pitches the camera down, so euler x grows. After 0.1 seconds it lies
        // between 5 and 49, and after 3 more seconds it is held at 50. A Mouse Y of +2 for 5
        // seconds ends at 300, which is -60 degrees because eulerAngles wraps into 0 to 360.
        Input.SetAxis("Mouse Y", -2f);
        Engine.Run(0.1f);
        Assert.True(camera.eulerAngles.x > 5f && camera.eulerAngles.x < 49f);
        Engine.Run(3f);
        Assert.Equal(50f, camera.eulerAngles.x, 1);
        Input.SetAxis("Mouse Y", 2f);
        Engine.Run(5f);
        Assert.Equal(300f, camera.eulerAngles.x, 1);
        Input.SetAxis("Mouse Y", 0f);

        // Walking sways the head from side to side.
        Input.SetAxis("Vertical", 1f);
        // The widest sideways gap between the camera's x and the player's x is taken over 30
        // frames of walking forward, and it must pass 0.1.
        float widest = 0f;
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            widest = Mathf.Max(widest, Mathf.Abs(camera.position.x - GameObject.Find("Player").transform.position.x));
        }
        Input.SetAxis("Vertical", 0f);
        Assert.True(widest > 0.1f, widest.ToString());
    }

    [Fact]
    public void CrouchingLowersTheCameraAndRunningClearsTheScreen()
    {
        Pieces.Start();
        GameObject screen = Levels.Make("JapaneseScreen", Vector3.zero);
        screen.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Transparent/Specular"));
        screen.renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));
        screen.AddComponent<JapaneseScreenScript>();
        Engine.Run(1f);
        // Crouch is held for half a second, after which the camera height must be 0.1 to two
        // decimals.
        Input.SetButton("Crouch", true);
        Engine.Run(0.5f);
        Input.SetButton("Crouch", false);
        Assert.Equal(0.1f, Camera.main.transform.position.y, 2);
        // Running forward for 0.2 seconds must halve the screen material's alpha from 1 to 0.5.
        // Then 0.1 seconds after Run is released it must be back to 1.
        Input.SetAxis("Vertical", 1f);
        Input.SetButton("Run", true);
        Engine.Run(0.2f);
        Assert.Equal(0.5f, screen.renderer.material.GetColor("_Color").a);
        Input.SetButton("Run", false);
        Engine.Run(0.1f);
        Input.SetAxis("Vertical", 0f);
        Assert.Equal(1f, screen.renderer.material.GetColor("_Color").a);
    }

    [Fact]
    public void CameraScriptPicksThirdPersonAndTheCameraLooksAtItsTarget()
    {
        Pieces.Start();
        GameObject player = GameObject.Find("Player");
        GameObject rig = Levels.Make("Rig", new Vector3(0, 10, 0));
        // Only CameraScript is added here, yet TPSCameraScript and FPSCameraScript are read from
        // the rig, so the test expects both to be on it once CameraScript is added.
        rig.AddComponent<CameraScript>().currentMode = CameraScript.CameraMode.ThirdPerson;
        TPSCameraScript tps = rig.GetComponent<TPSCameraScript>();
        // "Behind" is made as a child of the player at (5, 3, -8), which is 2 above and 4 behind
        // the player.
        tps.TPSCameraTransform = Levels.Make("Behind", new Vector3(5, 3, -8), player).transform;
        tps.LookAtTransform = player.transform;
        tps.parent = player;
        rig.GetComponent<FPSCameraScript>().FPSCameraTransform = tps.TPSCameraTransform;
        Engine.Run(1f);
        // After a second the rig must sit exactly on "Behind" and face the player to within 0.01
        // degrees. Walking forward for half a second then carries it from z -8 to about -6 along
        // with the child.
        Assert.Equal(new Vector3(5, 3, -8), rig.transform.position);
        Assert.True(Vector3.Angle(rig.transform.forward, player.transform.position - rig.transform.position) < 0.01f);
        Input.SetAxis("Vertical", 1f);
        Engine.Run(0.5f);
        Input.SetAxis("Vertical", 0f);
        Assert.Equal(-6f, rig.transform.position.z, 1);
    }
}

public class ItemAndDeathPieceTests
{
    [Fact]
    public void ItemsTurnAndBobAroundWhereTheyStand()
    {
        Pieces.Start();
        GameObject item = Levels.Make("Scroll", new Vector3(2, 1, 2));
        ItemTurn turn = item.AddComponent<ItemTurn>();
        // ye is set to 90 and ItemUpAndDown is added. Over 120 frames the height, starting at 1,
        // must stay within 0.8 to 1.2 yet span more than 0.2. The y angle must turn away from 0,
        // and x and z must stay at 2, so the bobbing is vertical only.
        turn.ye = 90f;
        item.AddComponent<ItemUpAndDown>();
        float low = 9f, high = -9f;
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame();
            low = Mathf.Min(low, item.transform.position.y);
            high = Mathf.Max(high, item.transform.position.y);
        }
        Assert.True(high <= 1.2001f && low >= 0.7999f && high - low > 0.2f);
        Assert.NotEqual(0f, item.transform.eulerAngles.y);
        Assert.Equal(new Vector3(2, 0, 2), new Vector3(item.transform.position.x, 0, item.transform.position.z));
    }

    [Fact]
    public void TheTutorialLeavesOneHealthAndTheHackKeysKill()
    {
        Pieces.Start();
        // Parented to the player, Tutorial_ForceHealthToBeLow must bring health to exactly 1
        // within 0.2 seconds.
        Levels.Make("LowHealth", Vector3.zero, GameObject.Find("Player")).AddComponent<Tutorial_ForceHealthToBeLow>();
        GameObject enemy = Levels.BuildEnemy("Victim", new Vector3(1, 1, 8), "Enemy");
        // With the PageUp style, PageDown must leave the Victim in place and PageUp must remove
        // it.
        enemy.AddComponent<HackSweep>().style = HackSweep.KillStyle.PageUp;
        Engine.Run(0.2f);
        Assert.Equal(1, GameObject.Find("Player").GetComponent<HealthScript>().health);
        Play.Press(KeyCode.PageDown);
        Assert.NotNull(GameObject.Find("Victim"));
        Play.Press(KeyCode.PageUp);
        Assert.Null(GameObject.Find("Victim"));
    }
}

public class SlowTrailTests
{
    [Fact]
    public void SlowTimeLeavesFadingCopiesBehind()
    {
        Pieces.Start();
        // The Star is tagged "Bullet" and has a collider, while the Box has neither.
        GameObject star = Levels.Make("Star", new Vector3(2, 1, 2), null, "Bullet");
        star.AddComponent<MeshRenderer>();
        star.AddComponent<SphereCollider>();
        star.AddComponent<SlowEffectScript>();
        GameObject box = Levels.Make("Box", new Vector3(3, 1, 2));
        box.AddComponent<MeshRenderer>();
        box.AddComponent<SlowEffectScript>();
        Engine.Run(0.5f);
        // No clone exists before SlowTime is held. After 0.2 seconds of holding it, a Star(Clone)
        // must exist with no collider and objtype CLONE. The copies are found by Unity's "(Clone)"
        // suffix for instantiated objects.
        Assert.Null(GameObject.Find("Star(Clone)"));
        Input.SetButton("SlowTime", true);
        Engine.Run(0.2f);
        Input.SetButton("SlowTime", false);
        GameObject copy = GameObject.Find("Star(Clone)");
        Assert.NotNull(copy);
        Assert.Null(copy.collider);
        Assert.Equal(SlowEffectScript.ObjectType.CLONE, copy.GetComponent<SlowEffectScript>().objtype);
        // The copies of a plain object fade their colour.
        Assert.True(GameObject.Find("Box(Clone)").renderer.material.color.a < 0.25f);
        // After 5 seconds every star copy must be gone while the original Star stays.
        Engine.Run(5f);
        Assert.Null(GameObject.Find("Star(Clone)"));
        Assert.NotNull(GameObject.Find("Star"));
    }
}
