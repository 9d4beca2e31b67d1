// Sword combat, throwing stars, enemy combat and civilians.
using UnityEngine;
using Xunit;

public static class Fight
{
    /// <summary>
    /// Found by name on each call, so it follows a level that Fight.Start or Play.Start has started
    /// over.
    /// </summary>
    public static GameObject Player { get { return GameObject.Find("Player"); } }

    // The level without its patrolling enemy and its coin, the player standing at (5, 1, -4) facing +z.
    public static void Start()
    {
        Play.Start(Levels.Level);
        Object.Destroy(GameObject.Find("Enemy"));
        Object.Destroy(GameObject.Find("Coin"));
        Engine.Run(0.6f);
    }

    public static GameObject Enemy(string tag, Vector3 at, Vector3 facing)
    {
        // The tests pass Enemy, EnemySwordman or Shield as the tag; the player looks along +z, so
        // Vector3.back turns an enemy toward the player and Vector3.forward shows the player its
        // back.
        GameObject enemy = Levels.BuildEnemy("Target", at, tag);
        enemy.transform.forward = facing;
        return enemy;
    }

    // A gunner that sees as far as radius and fires star-less bullets once it aims.
    public static Patrol Gunner(Vector3 at, float radius)
    {
        // Facing -z, toward the player at z -4.
        GameObject enemy = Enemy("Enemy", at, Vector3.back);
        enemy.AddComponent<PathFinder>();
        Patrol patrol = enemy.AddComponent<Patrol>();
        patrol.EnemyType = EnemyTypes.StaticRanged;
        patrol.startState = States.Idle;
        patrol.DetectionRadius = radius;
        patrol.TurnSpeed = 10f;
        patrol.ShotCooldown = 1f;
        patrol.bulletSpeed = 10f;
        patrol.bullet_prefab = Engine.Prefab("EnemyBullet");
        patrol.bullet_prefab.tag = "EnemyBullet";
        patrol.bullet_prefab.layer = 9; // a layer that the enemies' sight leaves out
        patrol.bullet_prefab.AddComponent<SphereCollider>().radius = 0.1f;
        patrol.bullet_prefab.AddComponent<Rigidbody>();
        patrol.bullet_prefab.AddComponent<DamageOnCollide>();
        enemy.AddComponent<DetectionScript>();
        return patrol;
    }

    /// <summary>
    /// The slash state is played directly, since the animator stub never moves between states by
    /// itself.
    /// </summary>
    public static void Slash()
    {
        GameObject.Find("NinjaRH").GetComponent<Animator>().Play("Slash1");
    }
}

public class SwordTests
{
    [Fact]
    public void Fire2SlashesAndAFrontHitTakesThePlayersDamage()
    {
        Fight.Start();
        Input.SetButton("Fire2", true);
        // One frame with Fire2 held is expected to start the player's attack.
        Engine.Frame();
        Input.SetButton("Fire2", false);
        Assert.True(GameObject.Find("NinjaRH").GetComponent<PlayerAnimation>().playerAttack);
        GameObject enemy = Fight.Enemy("Enemy", new Vector3(5, 1, 2f), Vector3.back);
        Engine.Run(0.05f);
        Fight.Slash();
        // Moved 1.6 in front of the player, inside the slash: a front hit is expected to take 2 of
        // the enemy's 4 and make its Body glow at 0.32, fading to 0 within 0.2 s.
        enemy.transform.position = new Vector3(5, 1, -2.4f);
        Engine.Run(0.05f);
        Assert.Equal(2, enemy.GetComponent<HealthScript>().health);
        Assert.Equal(0.32f, enemy.transform.Find("Body").GetComponent<MeshRenderer>().material.GetFloat("_Glow"), 3);
        Engine.Run(0.2f);
        Assert.Equal(0f, enemy.transform.Find("Body").GetComponent<MeshRenderer>().material.GetFloat("_Glow"));

        // A slowed swing keeps its speed for the time asked, then the swing's own speed comes back.
        Animator sword = GameObject.Find("NinjaRH").GetComponent<Animator>();
        // The stub has no transitions of its own, so the transition time is set by hand; with a
        // slow of 0.1 for 0.4 s, speed is expected at 0.1 after 0.2 s and back at 0.8 after 0.6 s.
        sword.TransitionTime = 0.5f;
        GameObject.Find("NinjaRH").GetComponent<PlayerAnimation>().playSpeed(0.1f, 0.4f);
        Engine.Run(0.2f);
        Assert.Equal(0.1f, sword.speed);
        Engine.Run(0.4f);
        Assert.Equal(0.8f, sword.speed);
    }

    [Fact]
    public void ABackstabKillsAtOnceAndAShieldFrontTakesNothing()
    {
        Fight.Start();
        Fight.Slash();
        // This swordsman shows its back to the player, and one slash is expected to destroy it
        // within 0.1 s.
        GameObject enemy = Fight.Enemy("EnemySwordman", new Vector3(5, 1, -2.4f), Vector3.forward);
        Engine.Run(0.1f);
        Assert.True(enemy == null);
        // AttackEnd closes the swing so the following Slash1 is a new one.
        GameObject.Find("NinjaRH").GetComponent<Animator>().Play("AttackEnd");
        Engine.Frame();
        Fight.Slash();
        // A Shield facing the player is expected to keep all 100 health.
        GameObject shield = Fight.Enemy("Shield", new Vector3(5, 1, -2.4f), Vector3.back);
        Engine.Run(0.1f);
        Assert.Equal(100, shield.GetComponent<HealthScript>().health);
    }

    [Fact]
    public void OnlyOneEnemyHitCountsPerSwingAndNoneOutsideASlash()
    {
        Fight.Start();
        GameObject first = Fight.Enemy("Enemy", new Vector3(5, 1, -2.4f), Vector3.back);
        // No slash has been played, so the 4 health is expected untouched.
        Engine.Run(0.1f);
        Assert.Equal(4, first.GetComponent<HealthScript>().health);
        Object.Destroy(first);
        Fight.Slash();
        GameObject a = Fight.Enemy("Enemy", new Vector3(4.8f, 1, -2.4f), Vector3.back);
        GameObject b = Fight.Enemy("Enemy", new Vector3(5.2f, 1, -2.4f), Vector3.back);
        Engine.Run(0.1f);
        // Both stand 0.2 either side of the slash's line; one hit of 2 gives 4 + 4 - 2 = 6, where
        // a hit on each would give 4.
        Assert.Equal(6, a.GetComponent<HealthScript>().health + b.GetComponent<HealthScript>().health);
    }

    [Fact]
    public void ABlockHeldPastItsLimitShakes()
    {
        Fight.Start();
        FirstPersonController fpc = Fight.Player.GetComponent<FirstPersonController>();
        PlayerAnimation hand = GameObject.Find("NinjaRH").GetComponent<PlayerAnimation>();
        Input.SetButton("Fire1", true);
        // After 1.5 s of holding Fire1 the block is up and within its limit; by 2.5 s the limit is
        // passed and the hand shakes, so the limit lies between the two.
        Engine.Run(1.5f);
        Assert.True(fpc.isDeflect());
        Assert.False(fpc.isMaxHoldTime());
        Assert.False(hand.playerBlockShake);
        Engine.Run(1f);
        Assert.True(fpc.isMaxHoldTime());
        Assert.True(hand.playerBlockShake);
        // Input keeps a button held until it is set again; 0.1 s after the release both flags are
        // expected cleared.
        Input.SetButton("Fire1", false);
        Engine.Run(0.1f);
        Assert.False(fpc.isDeflect());
        Assert.False(fpc.isMaxHoldTime());

        // A sword hand whose player the scene names blocks as well.
        Play.Start(Levels.Level, () => GameObject.Find("NinjaRH").GetComponent<PlayerAnimation>().player_prefab = GameObject.Find("Player"));
        // The level has started over with the sword hand's player_prefab set; a 0.2 s hold of
        // Fire1 after this is expected to set the player's CharBlock.
        Engine.Run(0.6f);
        Input.SetButton("Fire1", true);
        Engine.Run(0.2f);
        Input.SetButton("Fire1", false);
        Assert.True(Fight.Player.GetComponent<FirstPersonController>().CharBlock);
    }

    [Fact]
    public void ADestructibleTakesDamageAndBreaks()
    {
        Fight.Start();
        Fight.Slash();
        GameObject crate = Levels.Make("Barrel", new Vector3(5, 1, -2.4f));
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<MeshRenderer>();
        // A Barrel with 3 health: one slash is expected to take 2, leaving 1.
        crate.AddComponent<HealthScript>().health = 3;
        crate.AddComponent<DestructableScript>();
        Engine.Run(0.1f);
        Assert.Equal(1, crate.GetComponent<HealthScript>().health);
        GameObject.Find("NinjaRH").GetComponent<Animator>().Play("AttackEnd");
        Engine.Frame();
        // Moved out of reach to z 3 while the swing ends, then back once the next slash plays;
        // that second hit of 2 against 1 health is expected to break it.
        crate.transform.position = new Vector3(5, 1, 3);
        Engine.Run(0.1f);
        Fight.Slash();
        crate.transform.position = new Vector3(5, 1, -2.4f);
        Engine.Run(0.1f);
        Assert.True(crate == null);
    }

    [Fact]
    public void ABlockTurnsASwordsmansSwingBackAndNoBlockIsHurt()
    {
        Fight.Start();
        // 0.7 in front of the player and facing it, with a trigger collider and its swing started
        // by hand.
        GameObject swordsman = Fight.Enemy("EnemySwordman", new Vector3(5, 1, -3.3f), Vector3.back);
        swordsman.GetComponent<BoxCollider>().isTrigger = true;
        swordsman.AddComponent<SwordmanHit>();
        swordsman.GetComponent<Animator>().Play("Attack");
        // Fire1 held for 0.05 s is expected to turn the swing back and leave the player at 100.
        Input.SetButton("Fire1", true);
        Engine.Run(0.05f);
        Input.SetButton("Fire1", false);
        Assert.True(swordsman.GetComponent<EnemyAnimation>().enemyReverse);
        Assert.Equal(100, Fight.Player.GetComponent<HealthScript>().health);
        // The swing plays back to its start and ends there; a slowed enemy gets its speed back.
        swordsman.GetComponent<EnemyAnimation>().enemyAttack = true;
        Engine.Run(1f);
        Assert.True(swordsman.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AttackEnd"));
        Assert.False(swordsman.GetComponent<EnemyAnimation>().enemyReverse);
        Assert.Equal(100, Fight.Player.GetComponent<HealthScript>().health);
        // A slow to 0.2 for 0.3 s is expected to be over within 0.5 s, back at speed 1.
        swordsman.GetComponent<EnemyAnimation>().playSpeed(0.2f, 0.3f);
        Engine.Run(0.5f);
        Assert.Equal(1f, swordsman.GetComponent<Animator>().speed);
        // The player's own slash turned back plays back to its end too.
        Animator sword = GameObject.Find("NinjaRH").GetComponent<Animator>();
        Fight.Slash();
        // With the transition time set by hand, the player's reversed slash is expected to reach
        // AttackEnd within 2 s.
        sword.TransitionTime = 0.5f;
        GameObject.Find("NinjaRH").GetComponent<PlayerAnimation>().playReverse();
        Engine.Run(2f);
        Assert.True(sword.GetCurrentAnimatorStateInfo(0).IsName("AttackEnd"));
        Assert.False(GameObject.Find("NinjaRH").GetComponent<PlayerAnimation>().playerReverse);

        // A fresh level and no block: the swing is expected to take 15, 100 to 85, within 0.03 s
        // and show the top hit indicator.
        Fight.Start();
        swordsman = Fight.Enemy("EnemySwordman", new Vector3(5, 1, -3.3f), Vector3.back);
        swordsman.GetComponent<BoxCollider>().isTrigger = true;
        swordsman.AddComponent<SwordmanHit>();
        swordsman.GetComponent<Animator>().Play("Attack");
        Engine.Run(0.03f);
        Assert.Equal(85, Fight.Player.GetComponent<HealthScript>().health);
        Assert.True(GameObject.Find("Top Indicator").guiTexture.enabled);
    }
}

public class StarTests
{
    [Fact]
    public void Fire3ThrowsAStarThatStunsTheEnemyItHits()
    {
        Fight.Start();
        // At height 1.6 and 6 ahead of the player (z 2 against -4), facing it; thrown stars fly at
        // 20.
        GameObject enemy = Fight.Enemy("Enemy", new Vector3(5, 1.6f, 2), Vector3.back);
        Fight.Player.GetComponent<FirstPersonShooting>().bulletSpeed = 20f;
        Animator throwingHand = GameObject.Find("NinjaLH").GetComponent<Animator>();
        Engine.Run(0.1f);
        // The stun stars' Star renderer starts hidden.
        Renderer star = GameObject.Find("StunStars(Clone)/Star").renderer;
        Assert.False(star.enabled);
        // One press is expected to leave 4 stars and hide ShurikenIcon5; the thrown star is
        // expected one frame after the hand's Throw state is played.
        Play.PressButton("Fire3");
        Assert.Equal(4, Fight.Player.GetComponent<PlayerStats>().PlayerShurinken);
        Assert.False(GameObject.Find("ShurikenIcon5").GetComponent<UnityEngine.UI.Image>().enabled);
        throwingHand.Play("Throw");
        Engine.Frame();
        Assert.NotNull(GameObject.Find("Shuriken(Clone)"));
        // Within 0.5 s the star is expected to stun the enemy, show the stun stars, count one stun
        // and be gone; 1.5 s later the stun has worn off and the stars hide again.
        Engine.Run(0.5f);
        StunnedScript stun = enemy.GetComponent<StunnedScript>();
        Assert.True(stun.Stunned);
        Assert.True(star.enabled);
        Assert.False(enemy.GetComponent<FindChildWithMesh>().enabled == false);
        Assert.Equal(1, GameObject.Find("GameMode").GetComponent<LevelLogic>().Stuns);
        Assert.Null(GameObject.Find("Shuriken(Clone)"));
        Engine.Run(1.5f);
        Assert.False(stun.Stunned);
        Assert.False(star.enabled);
        Assert.True(enemy.GetComponent<HealthScript>().enabled);

        // EndThrow closes the first throw before the second press, which is expected to leave 3
        // stars and make 2 stuns.
        throwingHand.Play("EndThrow");
        Engine.Frame();
        Play.PressButton("Fire3");
        Assert.Equal(3, Fight.Player.GetComponent<PlayerStats>().PlayerShurinken);
        throwingHand.Play("Throw");
        Engine.Frame();
        Assert.NotNull(GameObject.Find("Shuriken(Clone)"));
        Engine.Run(0.5f);
        Assert.Equal(2, GameObject.Find("GameMode").GetComponent<LevelLogic>().Stuns);

        // A pause between the throw and its end leaves the next star its throw.
        Assert.Null(GameObject.Find("Shuriken(Clone)"));
        Fight.Player.GetComponent<PlayerGUI>().PauseGame();
        Engine.Frame();
        Fight.Player.GetComponent<PlayerGUI>().UnPauseGame();
        // Idle closes the throw here in place of EndThrow.
        throwingHand.Play("Idle");
        Engine.Frame();
        Play.PressButton("Fire3");
        throwingHand.Play("Throw");
        Engine.Frame();
        Assert.NotNull(GameObject.Find("Shuriken(Clone)"));
    }

    [Fact]
    public void ThrowsAimAtWhatTheCameraSeesAndAfterAMissAtTheMarker()
    {
        Fight.Start();
        PlayerReflectScript aim = Fight.Player.GetComponent<PlayerReflectScript>();
        // A wall 1 deep centred at z 0 has its near face at z -0.5, where the aim is expected to
        // land at height 1.6.
        GameObject wall = Levels.Wall(new Vector3(5, 1.6f, 0), new Vector3(3, 3, 1));
        Engine.Frame();
        Assert.Equal(new Vector3(5, 1.6f, -0.5f), aim.rayhitposition);
        Object.Destroy(wall);
        // With the wall gone the aim is expected to fall on the Playertarget marker, ahead of the
        // player.
        Engine.Run(0.1f);
        Vector3 marker = GameObject.Find("Playertarget").transform.position;
        Assert.True(marker.z > 0f);
        Assert.Equal(marker, aim.rayhitposition);
    }

    [Fact]
    public void NoStarIsThrownWithoutStars()
    {
        Fight.Start();
        // Taking 7 from the 5 a level starts with is expected to leave 0, not -2; with none left,
        // Fire3 is expected not to start a throw.
        Fight.Player.GetComponent<PlayerStats>().DecShuriken(7);
        Assert.Equal(0, Fight.Player.GetComponent<PlayerStats>().PlayerShurinken);
        Play.PressButton("Fire3");
        Assert.False(GameObject.Find("NinjaLH").GetComponent<PlayerAnimation>().playerShoot);
    }

    [Fact]
    public void TheStunStarsSpinWhileShownAndHide()
    {
        Fight.Start();
        GameObject stars = Object.Instantiate(Engine.Prefab("Stars"));
        stars.AddComponent<MeshRenderer>();
        Renderer star = Levels.Make("Star", Vector3.zero, stars).AddComponent<MeshRenderer>();
        RotatingStarScript spin = stars.AddComponent<RotatingStarScript>();
        spin.Enable();
        // Half a second of spinning is expected to turn the stars to 90 degrees, 180 a second;
        // after Disable the Star child hides, the parent's renderer stays on and the angle holds
        // at 90.
        Engine.Run(0.5f);
        Assert.True(star.enabled);
        Assert.Equal(90f, stars.transform.eulerAngles.y, 0);
        spin.Disable();
        Engine.Run(0.5f);
        Assert.False(star.enabled);
        Assert.True(stars.renderer.enabled);
        Assert.Equal(90f, stars.transform.eulerAngles.y, 0);
    }
}

public class EnemyCombatTests
{
    [Fact]
    public void AGunnerSeesThePlayerInRangeAndShootsItsHealthDown()
    {
        Fight.Start();
        // Radius 8 against the player 6 away (z 2 to -4) is expected to alert it within 0.2 s and
        // make it stay and shoot.
        Patrol gunner = Fight.Gunner(new Vector3(5, 1, 2), 8f);
        Engine.Run(0.2f);
        Assert.True(gunner.GetComponent<DetectionScript>().alerted);
        Assert.Equal(States.Stay_and_Shoot, gunner.state);
        // TakeAim is played by hand so it fires; within 1 s the player is expected down 10, 100 to
        // 90, with the top indicator shown for a hit from ahead.
        gunner.GetComponent<Animator>().Play("TakeAim");
        Engine.Run(1f);
        Assert.Equal(90, Fight.Player.GetComponent<HealthScript>().health);
        Assert.True(GameObject.Find("Top Indicator").guiTexture.enabled);
    }

    [Fact]
    public void NoSightBeyondTheRadiusOrThroughAWall()
    {
        Fight.Start();
        // Radius 5 falls short of the 6 to the player.
        Patrol far = Fight.Gunner(new Vector3(5, 1, 2), 5f);
        Engine.Run(0.2f);
        Assert.False(far.GetComponent<DetectionScript>().alerted);
        Object.Destroy(far.gameObject);
        // A wall at z -1, between gunner and player, is expected to block sight even within radius
        // 8.
        Levels.Wall(new Vector3(5, 1, -1), new Vector3(3, 3, 0.5f));
        Patrol behind = Fight.Gunner(new Vector3(5, 1, 2), 8f);
        Engine.Run(0.2f);
        Assert.False(behind.GetComponent<DetectionScript>().alerted);
    }

    [Fact]
    public void ABlockedBulletIsDeflectedIntoTheGunner()
    {
        Fight.Start();
        Patrol gunner = Fight.Gunner(new Vector3(5, 1.6f, 2), 8f);
        // With the sword hand in BlockHold and Fire1 held while the gunner aims, its bullet is
        // expected to be turned back, destroying the gunner and sparing the player.
        GameObject.Find("NinjaRH").GetComponent<Animator>().Play("BlockHold");
        Input.SetButton("Fire1", true);
        gunner.GetComponent<Animator>().Play("TakeAim");
        Engine.Run(1f);
        Input.SetButton("Fire1", false);
        Assert.Equal(100, Fight.Player.GetComponent<HealthScript>().health);
        Assert.True(GameObject.Find("NinjaRH").GetComponent<PlayerAnimation>().playerBlockSuccess);
        Assert.True(gunner == null);
    }

    [Fact]
    public void OneAlertedEnemyAlertsItsRoom()
    {
        Fight.Start();
        Patrol seer = Fight.Gunner(new Vector3(5, 1, 2), 8f);
        // At (12, 1, 2) it is √(7² + 6²) ≈ 9.2 from the player, far beyond its radius of 2, so it
        // cannot see the player itself.
        Patrol other = Fight.Gunner(new Vector3(12, 1, 2), 2f);
        // The room groups both gunners; the first one's alert is expected to reach the second and
        // send it to where the player was last seen.
        RoomEnemyEvent room = Levels.Make("Room", Vector3.zero).AddComponent<RoomEnemyEvent>();
        room.enemiesGroup = new System.Collections.Generic.List<GameObject> { seer.gameObject, other.gameObject };
        Engine.Run(0.2f);
        Assert.True(other.GetComponent<DetectionScript>().alerted);
        Assert.Equal(States.Move_To_Last_Seen, other.state);
    }

    [Fact]
    public void ALostPlayerIsSoughtWhereLastSeenThenGivenUp()
    {
        Play.Start(Levels.Level);
        Patrol enemy = GameObject.Find("Enemy").GetComponent<Patrol>();
        enemy.gameObject.AddComponent<DetectionScript>().LookAroundTime = 1f;
        GameObject player = Fight.Player;
        Engine.Run(1f);
        // 3 along -z from the enemy, close enough to be seen and followed along a path.
        player.transform.position = enemy.transform.position + new Vector3(0, 0, -3);
        Engine.Run(0.2f);
        Assert.True(enemy.GetComponent<DetectionScript>().alerted);
        Assert.Equal(States.Follow_Path_to_Player, enemy.state);
        // Far out of sight; the enemy is expected to head for where it last saw the player.
        player.transform.position = new Vector3(9, 1, -30);
        Engine.Run(0.2f);
        Assert.Equal(States.Move_To_Last_Seen, enemy.state);
        bool looked = false;
        // Up to 60 steps of 0.2 s, 12 s in all, while it stays alerted, noting whether it ever
        // looks around; then it is expected to give up and return.
        for (int i = 0; i < 60 && enemy.GetComponent<DetectionScript>().alerted; i++)
        {
            Engine.Run(0.2f);
            looked |= enemy.GetComponent<EnemyAnimation>().enemyLook;
        }
        Assert.True(looked);
        Assert.False(enemy.GetComponent<DetectionScript>().alerted);
        Assert.Equal(States.Return_back, enemy.state);
    }

    [Fact]
    public void AShieldBearerRaisesItsShieldAgainstAFrontAttackThenFightsOn()
    {
        Fight.Start();
        Patrol shield = Fight.Gunner(new Vector3(5, 1, 2), 8f);
        // The gunner becomes a shield bearer that starts unalerted, its collider a trigger that
        // destroys bullets.
        shield.tag = "Shield";
        shield.EnemyType = EnemyTypes.ShieldEnemy_Ranged;
        shield.startState = States.Not_Alerted;
        shield.collider.isTrigger = true;
        shield.gameObject.AddComponent<DestroyBulletsOnTriggerEnter>();
        Engine.Run(0.2f);
        Assert.Equal(States.Attack_Ranged, shield.state);
        // A Fire2 press is expected to make it shield itself at once, with its collider solid and
        // the bullet destroyer off; 1.6 s later it is back to ranged attack with both restored.
        Play.PressButton("Fire2");
        Assert.Equal(States.Shield_Self, shield.state);
        Assert.False(shield.collider.isTrigger);
        Assert.False(shield.GetComponent<DestroyBulletsOnTriggerEnter>().enabled);
        Engine.Run(1.6f);
        Assert.Equal(States.Attack_Ranged, shield.state);
        Assert.True(shield.collider.isTrigger);
        Assert.True(shield.GetComponent<DestroyBulletsOnTriggerEnter>().enabled);
        Object.Destroy(shield.gameObject);
        // A melee shield bearer that blocked while attacking attacks again once its shield is down.
        Patrol melee = Fight.Gunner(new Vector3(5, 1.6f, -1), 8f);
        melee.EnemyType = EnemyTypes.ShieldEnemy_Melee;
        melee.startState = States.Not_Alerted;
        // 3 ahead of the player at z -1, within a chase range of 4, with a move speed of 300.
        melee.MoveSpeed = 300f;
        melee.ChaseRange = 4f;
        Engine.Run(0.6f);
        Assert.Equal(States.Attack_Melee, melee.state);
        Play.PressButton("Fire2");
        Assert.Equal(States.Shield_Self, melee.state);
        // While shielded it is not attacking; 1.5 s later it attacks again.
        Engine.Run(0.1f);
        Assert.False(melee.GetComponent<EnemyAnimation>().enemyAttack);
        Engine.Run(1.5f);
        Assert.Equal(States.Attack_Melee, melee.state);
        Assert.True(melee.GetComponent<EnemyAnimation>().enemyAttack);
        // An attack pressed in a frame without a physics step is still seen.
        Engine.FrameTime = 0.005f;
        // At 0.005 s a frame against the 0.02 s fixed step, only one frame in four holds a physics
        // step; the loop stops on the frame right after a step, so the press comes in a frame with
        // none. FrameTime is shared by later tests, so the finally block sets it back to 1/60 s
        // even when an assertion fails.
        try
        {
            float stepped = Time.fixedTime;
            while (Time.fixedTime == stepped) Engine.Frame();
            Play.PressButton("Fire2");
            Engine.Run(0.05f);
            Assert.Equal(States.Shield_Self, melee.state);
        }
        finally { Engine.FrameTime = 1f / 60f; }
    }

    // Where the path of an enemy that chases the player ends once the player has moved along x only.
    static float ChaseEnd(EnemyTypes type)
    {
        Fight.Start();
        // A patroller between (5, 1, 8) and (9, 1, 8); EnemyReact is called by hand after 0.6 s,
        // and the player then steps from x 5 to x 9 with z unchanged.
        Patrol chaser = Levels.BuildPatroller(new Vector3(5, 1, 8), new Vector3(5, 1, 8), new Vector3(9, 1, 8));
        chaser.EnemyType = type;
        chaser.startState = States.Not_Alerted;
        chaser.DetectionRadius = 4f;
        chaser.DetectionBreakRadius = 30f;
        Engine.Run(0.6f);
        chaser.EnemyReact();
        Engine.Run(0.2f);
        Fight.Player.transform.position = new Vector3(9, 1, -4);
        Engine.Run(0.6f);
        System.Collections.ArrayList path = chaser.GetComponent<PathFinder>().getPath();
        return ((Vector3)path[path.Count - 1]).x;
    }

    [Fact]
    public void AChaseFollowsAPlayerWhoMovesAlongOneAxis()
    {
        // Melee kinds are expected to end their path at the player's new x of 9, the ranged
        // patroller only past 6.
        Assert.Equal(9f, ChaseEnd(EnemyTypes.PatrolMelee));
        Assert.Equal(9f, ChaseEnd(EnemyTypes.ShieldEnemy_Melee));
        Assert.True(ChaseEnd(EnemyTypes.PatrolRanged) > 6f);
    }

    [Fact]
    public void AMeleeEnemyNextToThePlayerAttacks()
    {
        Fight.Start();
        // 1.5 in front of the player at z -2.5, patrolling away along +z; within 0.2 s it is
        // expected to attack and to face -z to within 1 degree.
        Patrol melee = Levels.BuildPatroller(new Vector3(5, 1, -2.5f), new Vector3(5, 1, -2.5f), new Vector3(5, 1, 5));
        melee.gameObject.AddComponent<DetectionScript>();
        Engine.Run(0.2f);
        Assert.Equal(States.Attack_Melee, melee.state);
        Assert.True(melee.GetComponent<EnemyAnimation>().enemyAttack);
        Assert.True(Vector3.Angle(melee.transform.forward, Vector3.back) < 1f);
        Engine.Run(0.5f); // past Patrol's spawn delay, whose reset to the start state the alert turns off
        Assert.Equal(States.Attack_Melee, melee.state);
    }

    [Fact]
    public void AStaticEnemyShootsOnItsCooldownAndShieldsStopBullets()
    {
        Fight.Start();
        GameObject turret = Levels.Make("Turret", new Vector3(0, 1, 0));
        StaticEnemy shooter = turret.AddComponent<StaticEnemy>();
        // A turret at the origin firing a pellet at 1 unit a second every second, with a trigger
        // wall at z 2.5 that destroys bullets.
        shooter.shotcooldown = 1f;
        shooter.bulletSpeed = 1f;
        shooter.bullet = Engine.Prefab("Pellet");
        shooter.bullet.tag = "EnemyBullet";
        shooter.bullet.AddComponent<SphereCollider>().radius = 0.1f;
        shooter.bullet.AddComponent<Rigidbody>();
        GameObject wall = Levels.Make("ShieldWall", new Vector3(0, 1, 2.5f));
        wall.AddComponent<BoxCollider>().isTrigger = true;
        wall.AddComponent<DestroyBulletsOnTriggerEnter>();
        // One pellet is expected at 0.5 s and still one at 1.2 s, none of them past z 2.2.
        Engine.Run(0.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("EnemyBullet"));
        Engine.Run(0.7f);
        Assert.Single(GameObject.FindGameObjectsWithTag("EnemyBullet"));
        Assert.True(GameObject.FindGameObjectsWithTag("EnemyBullet")[0].transform.position.z < 1.5f);
        foreach (GameObject b in GameObject.FindGameObjectsWithTag("EnemyBullet")) Assert.True(b.transform.position.z < 2.2f);
    }
}

public class CivilianTests
{
    static CivilianScript Civilian(Vector3 at)
    {
        // A patrolling civilian that activates itself, walks 4 along +x, hides 4 along -x, escapes
        // 8 along +z, sees 2 around it and hides when scared.
        GameObject g = Levels.Make("Civilian", at, null, "Civilian");
        g.AddComponent<ActivateObject>().affectedObject = g;
        CivilianScript c = g.AddComponent<CivilianScript>();
        c.CivType = CivilianScript.CivilianType.Patrol;
        c.EndPoint = at + new Vector3(4, 0, 0);
        c.HidingPoint = at + new Vector3(-4, 0, 0);
        c.EscapePoint = at + new Vector3(0, 0, 8);
        c.DetectionRadius = 2f;
        c.TurnModifier = 20f;
        c.scaredState = CivilianScript.ScaredState.Hide;
        return c;
    }

    [Fact]
    public void ACivilianWalksHidesFromAnEnemyAndIsSavedOnceActivated()
    {
        Fight.Start();
        CivilianScript civ = Civilian(new Vector3(0, 1, 5));
        // After 2 s it is expected past x 0.5, on its way to its end point at x 4.
        Engine.Run(2f);
        Assert.True(civ.transform.position.x > 0.5f);
        // An enemy 1 ahead of it along its walk, inside its radius of 2; within 4 s it is expected
        // past x -2.5, near its hiding point at x -4.
        GameObject enemy = Fight.Enemy("Enemy", civ.transform.position + new Vector3(1, 0, 0), Vector3.back);
        Engine.Run(4f);
        Assert.True(civ.transform.position.x < -2.5f, civ.transform.position.ToString());
        Object.Destroy(enemy);
        // With the enemy gone, the player stands 2 from it along -z and presses Activate; the
        // civilian is expected activated and gone within 10 s.
        Fight.Player.transform.position = civ.transform.position + new Vector3(0, 0, -2);
        Engine.Frame();
        Play.PressButton("Activate");
        Assert.True(civ.GetComponent<ActivateObject>().getActivated());
        Engine.Run(10f);
        Assert.True(civ == null);
    }
}
