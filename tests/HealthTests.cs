// The HUD, pickups, death and respawn.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeathTests
{
    /// <summary>
    /// StartLevel sets this field, and Health looks up the component on each use, so StartLevel
    /// must run before either is read.
    /// </summary>
    static GameObject player;
    static HealthScript Health { get { return player.GetComponent<HealthScript>(); } }

    static void StartLevel()
    {
        Play.Start(Levels.Level);
        player = GameObject.Find("Player");
        Engine.Run(0.1f);
    }

    static GameObject Trigger(string name, Vector3 at)
    {
        GameObject g = Levels.Make(name, at);
        g.AddComponent<BoxCollider>().isTrigger = true;
        return g;
    }

    [Fact]
    public void FallingIntoLavaKillsThenThePlayerRespawnsAtTheStartWithFullHealth()
    {
        StartLevel();
        // The lava trigger sits 2 units ahead of the start. One second of walking must bring
        // health to 0 or below and leave a DeadBody clone.
        Trigger("Lava", new Vector3(5, 1, -2)).AddComponent<LavaPit>();
        Input.SetAxis("Vertical", 1f);
        Engine.Run(1f);
        Input.SetAxis("Vertical", 0f);
        Assert.True(Health.health <= 0);
        Assert.NotNull(GameObject.Find("DeadBody(Clone)"));
        // At 3 seconds the fade is still not complete. By 6 seconds the player must be back at the
        // start with 100 health and no body left.
        Engine.Run(3f);
        Assert.False(GameObject.Find("GUI Fade").GetComponent<Fade>().IsFadeOutComplete());
        Engine.Run(3f);
        Assert.Equal(100, Health.health);
        Assert.Null(GameObject.Find("DeadBody(Clone)"));
        Assert.Equal(new Vector3(5, 1, -4), player.transform.position);
    }

    [Fact]
    public void EveryRespawnAfterACheckpointGoesToTheCheckpoint()
    {
        StartLevel();
        GameObject save = Trigger("SavePoint", new Vector3(5, 1, -2));
        save.tag = "SavePoint";
        SavePointScript point = save.AddComponent<SavePointScript>();
        point.ID = 3;
        point.spawnPointSpot = Levels.Make("Spot", new Vector3(2, 1, 2));
        point.spawnPointLookAtDirection = Levels.Make("Look", new Vector3(3, 1, 2));
        Input.SetAxis("Vertical", 1f);
        Engine.Run(1f);
        Input.SetAxis("Vertical", 0f);
        // The checkpoint is touched once, yet both deaths from (8, 1, 8) must respawn at Spot (2,
        // 1, 2) facing Look at (3, 1, 2), which is +x.
        for (int death = 0; death < 2; death++)
        {
            player.transform.position = new Vector3(8, 1, 8);
            Health.HealthDec(200);
            Engine.Run(6f);
            Assert.Equal(100, Health.health);
            Assert.Equal(new Vector3(2, 1, 2), player.transform.position);
            Assert.Equal(new Vector3(1, 0, 0), player.transform.forward);
        }
    }

    [Fact]
    public void HealthStaysWithinZeroAndFull()
    {
        StartLevel();
        // HealthInc(50) at full health stays capped at 100, and 500 damage floors the health at 0
        // rather than going negative.
        Health.HealthInc(50);
        Assert.Equal(100, Health.health);
        Health.HealthDec(30);
        Assert.Equal(70, Health.health);
        Health.HealthDec(500);
        Assert.Equal(0, Health.health);
    }

    [Fact]
    public void AKilledEnemyDropsItsItemGivesStaminaAndGoes()
    {
        StartLevel();
        GameObject enemy = GameObject.Find("Enemy");
        FirstPersonController fpc = player.GetComponent<FirstPersonController>();
        fpc.RunStamina = 50f;
        EnemyDrop drop = enemy.AddComponent<EnemyDrop>();
        // The roll range is 0 to 10 and the Scroll's range is -1 to 11, so any roll falls inside
        // the Scroll's bounds.
        drop.randMin = 0;
        drop.randMax = 10;
        drop.list_item = new System.Collections.Generic.List<ItemDrop> { new ItemDrop { item = Engine.Prefab("Scroll"), min = -1, max = 11 } };
        enemy.GetComponent<EnemyAnimation>().ragdoll_Prefab = Engine.Prefab("Ragdoll");
        // The enemy has 6 health, so 6 damage kills it within one frame. The kill raises
        // RunStamina from 50 to 80, a gain of 30.
        Assert.Equal(6, enemy.GetComponent<HealthScript>().health);
        enemy.GetComponent<HealthScript>().HealthDec(6);
        Engine.Frame();
        Assert.Null(GameObject.Find("Enemy"));
        Assert.NotNull(GameObject.Find("Scroll(Clone)"));
        Assert.NotNull(GameObject.Find("Ragdoll(Clone)"));
        Assert.Equal(80f, fpc.RunStamina, 0);
    }
}

public class PickupTests
{
    static GameObject Pickup(Collectable.TypeOfCollectable type, int amount)
    {
        // The pickup is placed at z -3.5, half a unit in front of the player's start.
        GameObject g = Levels.Make("Pickup", new Vector3(5, 1, -3.5f));
        g.AddComponent<SphereCollider>().isTrigger = true;
        Collectable c = g.AddComponent<Collectable>();
        c.type = type;
        c.amount = amount;
        return g;
    }

    [Fact]
    public void TheCoinGivesGoldAndGoes()
    {
        Play.Start(Levels.Level);
        Input.SetAxis("Vertical", 1f);
        // One second of walking must collect the coin, raising both LevelLogic.Gold and
        // PlayerMoney to 1 and removing the Coin.
        Engine.Run(1f);
        Assert.Equal(1, GameObject.Find("GameMode").GetComponent<LevelLogic>().Gold);
        Assert.Equal(1, GameObject.Find("Player").GetComponent<PlayerStats>().PlayerMoney);
        Assert.Null(GameObject.Find("Coin"));
    }

    [Fact]
    public void HealthAndStaminaPickupsHealUpToFullButNotTheDead()
    {
        Play.Start(Levels.Level);
        GameObject player = GameObject.Find("Player");
        HealthScript hs = player.GetComponent<HealthScript>();
        FirstPersonController fpc = player.GetComponent<FirstPersonController>();
        hs.HealthDec(30);
        fpc.RunStamina = 90f;
        // Health goes from 70 to 90 with 20 added. Stamina goes from 90 to 100, because the Mana
        // pickup adds 20 but stops at 100.
        Pickup(Collectable.TypeOfCollectable.Health, 20);
        Pickup(Collectable.TypeOfCollectable.Mana, 20).transform.position = new Vector3(5, 1, -4);
        Engine.Run(0.1f);
        Assert.Equal(90, hs.health);
        Assert.Equal(100f, fpc.RunStamina, 0);
        Assert.Null(GameObject.Find("Pickup"));
        // Stamina alone does not pop the health scroll.
        Engine.Run(0.5f);
        Pickup(Collectable.TypeOfCollectable.Mana, 20);
        Engine.Run(0.05f);
        Assert.Null(GameObject.Find("Pickup"));
        Assert.Equal(Vector3.one, GameObject.Find("Canvas/HealthScroll").transform.localScale);
        // With health at 0, a Health pickup must leave it at 0.
        hs.health = 0;
        Pickup(Collectable.TypeOfCollectable.Health, 20);
        Engine.Frame();
        Assert.Equal(0, hs.health);
    }
}

public class HudTests
{
    [Fact]
    public void TheHudFollowsHealthStaminaStarsAndTime()
    {
        Play.Start(Levels.Level);
        GameObject player = GameObject.Find("Player");
        player.GetComponent<HealthScript>().HealthDec(50);
        Engine.Run(2.1f);
        // After 50 damage the bar reads 0.125 + 0.5 * 0.875 = 0.5625. After 2.1 seconds the timer
        // shows whole seconds, "2 sec.".
        Assert.Equal(0.125f + 0.5f * 0.875f, GameObject.Find("HealthBar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal("Timer: 2 sec.", GameObject.Find("Timer Text").GetComponent<Text>().text);
        player.GetComponent<PlayerStats>().DecShuriken(2);
        // Removing 2 leaves icon 3 on and icon 4 off, so 3 remain and the start was 5. Adding 1
        // turns icon 4 back on, and adding 3 stops at 5.
        Assert.True(GameObject.Find("ShurikenIcon3").GetComponent<Image>().enabled);
        Assert.False(GameObject.Find("ShurikenIcon4").GetComponent<Image>().enabled);
        player.GetComponent<PlayerStats>().AddShuriken(1);
        Assert.True(GameObject.Find("ShurikenIcon4").GetComponent<Image>().enabled);
        player.GetComponent<PlayerStats>().AddShuriken(3);
        Assert.Equal(5, player.GetComponent<PlayerStats>().PlayerShurinken);
    }

    [Fact]
    public void AFullStarCountPopsTheIcons()
    {
        Play.Start(Levels.Level);
        // At the full count of 5, adding one keeps 5 and makes the first icon grow past scale 1
        // within a frame.
        GameObject.Find("Player").GetComponent<PlayerStats>().AddShuriken(1);
        Engine.Frame();
        Assert.True(GameObject.Find("ShurikenIcon1").transform.localScale.x > 1f);
        Assert.Equal(5, GameObject.Find("Player").GetComponent<PlayerStats>().PlayerShurinken);
    }

    [Fact]
    public void APriorityNoticeIsNotReplacedByAPlainOneUntilItFades()
    {
        Play.Start(Levels.Level);
        NotificationText notice = GameObject.Find("Notification Text").GetComponent<NotificationText>();
        Text text = notice.GetComponent<Text>();
        // The plain notice must not replace the priority one. Once the priority notice fades below
        // full alpha after 1.5 seconds, the plain text takes over.
        notice.DisplayTextPriority("The Door is Locked");
        notice.DisplayText("Press E to Activate");
        Assert.Equal("The Door is Locked", text.text);
        Engine.Run(1.5f);
        Assert.True(text.alpha < 1f);
        notice.DisplayText("Press E to Activate");
        Assert.Equal("Press E to Activate", text.text);
    }

    [Fact]
    public void ABulletHitShowsTheIndicatorOnItsSide()
    {
        Play.Start(Levels.Level);
        // ShowIndicator turns the right indicator's texture on, and it must be off again within 3
        // seconds.
        GameObject.Find("Right Indicator").GetComponent<IndicatorLogic>().ShowIndicator();
        Assert.True(GameObject.Find("Right Indicator").guiTexture.enabled);
        Engine.Run(3f);
        Assert.False(GameObject.Find("Right Indicator").guiTexture.enabled);
    }
}
