// The boss fight. The player stands at (5, 1, -4) facing +z; the boss room's centre is at
// (5, 2, 3) and the boss waits at (5, 2, 6).
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossTests
{
    /// <summary>
    /// The 0.5 s duration means the ParticleSystem stub reports the effect alive only that long
    /// after playing, unless loop is set.
    /// </summary>
    static GameObject Particles(string name)
    {
        GameObject g = Engine.Prefab(name);
        g.AddComponent<ParticleSystem>().duration = 0.5f;
        return g;
    }

    /// <summary>
    /// Builds the boss room on the level that Pieces.Start sets up: the boss with its health,
    /// animation and interaction pieces, a warning sphere of five bolts, the attack prefabs and
    /// four boss points. It then runs one frame and sets the boss's health to 60.
    /// </summary>
    static BossStateMachine Boss()
    {
        Pieces.Start();
        GameObject room = Levels.Make("BossRoom", new Vector3(5, 2, 3));
        room.AddComponent<AudioSource>();
        GameObject boss = Levels.Make("Boss", new Vector3(5, 2, 6), room, "Enemy");
        boss.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        boss.AddComponent<Animator>();
        boss.AddComponent<HealthScript>();
        boss.AddComponent<Hover>();
        boss.AddComponent<MeshRenderer>();
        boss.AddComponent<ModelOnDamageScript>();
        boss.AddComponent<FindChildWithMesh>();
        boss.AddComponent<BossAnimation>();
        boss.AddComponent<BossBeginAttackInteractable>();
        GameObject sphere = Levels.Make("attackWarnSphere", boss.transform.position, boss);
        sphere.AddComponent<MeshRenderer>();
        WarnSphere warn = sphere.AddComponent<WarnSphere>();
        warn.arcwidth = 360f;
        warn.boltAmount = 5f;
        warn.maxDist = 3f;
        warn.expansionSpeed = 5f;
        for (int i = 1; i <= 5; i++) Levels.Make("Bolt" + i, boss.transform.position + new Vector3(1.25f, 0, 0), sphere).AddComponent<MeshRenderer>();

        BossLogic logic = boss.AddComponent<BossLogic>();
        logic.bossExplodeParticles = Particles("Explosion");
        logic.attack2Particles = Particles("EnergyBall").GetComponent<ParticleSystem>();
        // With loop set, the stub's IsAlive ignores the duration, so the charge's particles stay
        // alive until stopped.
        logic.attack2Particles.loop = true;
        logic.bossAttack2Node = Engine.Prefab("Node");
        logic.bossAttack2Node.tag = "BossNode";
        logic.bossAttack2Node.AddComponent<BoxCollider>().isTrigger = true;
        logic.objtospawn = Engine.Prefab("Orb");
        logic.objtospawn.AddComponent<MeshRenderer>();
        logic.objtospawn.AddComponent<Hover>();
        logic.firePointLeft = Levels.Make("FireLeft", boss.transform.position + new Vector3(-0.5f, 0, 0), boss);
        logic.firePointRight = Levels.Make("FireRight", boss.transform.position + new Vector3(0.5f, 0, 0), boss);
        logic.BurstFireMode = true;
        logic.Attack1TimeInterval = 0.1f;

        BossStateMachine machine = boss.AddComponent<BossStateMachine>();
        machine.spawnParticles = Particles("Smoke");
        machine.bulletToSpawn = Engine.Prefab("BossBullet");
        // The tests count live bullets by this tag.
        machine.bulletToSpawn.tag = "EnemyBullet";
        machine.bulletToSpawn.AddComponent<SphereCollider>().radius = 0.2f;
        machine.bulletToSpawn.AddComponent<Rigidbody>();
        machine.BossPoints = new List<GameObject>();
        // Three of these points lie ahead of the player; only (5, 0, -9) lies behind.
        foreach (Vector3 p in new[] { new Vector3(1, 0, 3), new Vector3(9, 0, 3), new Vector3(5, 0, 9), new Vector3(5, 0, -9) })
            machine.BossPoints.Add(Levels.Make("BossPoint", p, room));
        machine.BossSpecialInterval = 30f;
        machine.BossNormalInterval = 2f;
        machine.expandTime = 0.5f;
        machine.shootTimeBefPosSwitch = 1;
        Engine.Frame();
        // Set after the first frame, so each test starts the boss at 60.
        boss.GetComponent<HealthScript>().health = 60;
        return machine;
    }

    [Fact]
    public void ActivatedTheBossAppearsWhereThePlayerFacesLeastAndShootsAtThePlayer()
    {
        BossStateMachine boss = Boss();
        // Added to the prefab before activation, so bullets made from it after this carry a
        // TrapBullet.
        boss.bulletToSpawn.AddComponent<TrapBullet>();
        boss.GetComponent<BossBeginAttackInteractable>().ResultOne();
        Assert.Equal(BossStates.StandardAttack, boss.state);
        // The x and z of the point behind the player, at the boss's own height of 2.
        Assert.Equal(new Vector3(5, 2, -9), boss.transform.position);
        // Two seconds of standard attack are expected to hurt the player and to set a left or
        // right slash.
        Engine.Run(2f);
        Assert.True(GameObject.Find("Player").GetComponent<HealthScript>().health < 100);
        Assert.True(boss.GetComponent<BossAnimation>().left_slash || boss.GetComponent<BossAnimation>().right_slash);
    }

    [Fact]
    public void DestroyingEveryNodeInTheSecondPatternHurtsTheBoss()
    {
        BossStateMachine boss = Boss();
        boss.state = BossStates.Pattern2;
        // Up to 180 frames, 3 s at the default 1/60 s a frame, waiting for the nodes; the boss is
        // then expected at the room centre's x and z.
        for (int i = 0; i < 180 && GameObject.FindGameObjectsWithTag("BossNode").Length == 0; i++) Engine.Frame();
        Assert.True(boss.transform.position.x == 5f && boss.transform.position.z == 3f);
        GameObject[] nodes = GameObject.FindGameObjectsWithTag("BossNode");
        Assert.Equal(4, nodes.Length);
        // The orb is expected one frame after the nodes, with no energy charge begun.
        Engine.Frame();
        Assert.NotNull(GameObject.Find("Orb(Clone)"));
        Assert.True(boss.GetComponent<BossAnimation>().charging_energy == false);
        GameObject sword = GameObject.Find("Sword");
        // The sword is moved onto each node for 0.05 s; clearing all four is expected to halve the
        // boss's health, 60 to 30, and bring back the standard attack, with the player left at
        // 100.
        foreach (GameObject node in nodes)
        {
            sword.transform.position = node.transform.position;
            Engine.Run(0.05f);
        }
        Engine.Run(0.1f);
        Assert.Equal(30, boss.GetComponent<HealthScript>().health);
        Assert.Equal(BossStates.StandardAttack, boss.state);
        Assert.Equal(100, GameObject.Find("Player").GetComponent<HealthScript>().health);
    }

    [Fact]
    public void AnUnbrokenSecondPatternExplodesOnThePlayer()
    {
        BossStateMachine boss = Boss();
        boss.state = BossStates.Pattern2;
        // Left alone for 6 s the pattern is expected to be charging; the loop then waits up to 600
        // frames, 10 s, for the explosion.
        Engine.Run(6f);
        Assert.True(boss.GetComponent<BossAnimation>().charging_energy);
        for (int i = 0; i < 600 && !boss.GetComponent<BossAnimation>().explode_energy; i++) Engine.Frame();
        Assert.False(boss.GetComponent<BossAnimation>().charging_energy);
        Assert.Equal(100, GameObject.Find("Player").GetComponent<HealthScript>().health);
        // Within 0.3 s the explosion is expected to clear the nodes and take 30 from the player,
        // 100 to 70, while the state stays Pattern2.
        Engine.Run(0.3f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("BossNode"));
        Assert.Equal(70, GameObject.Find("Player").GetComponent<HealthScript>().health);
        Assert.Equal(BossStates.Pattern2, boss.state);
        // The animator stub stays in a state until told, so ExplodeEnergy is played by hand; 1.1 s
        // later the pattern is expected over, with the boss's 60 untouched.
        boss.GetComponent<Animator>().Play("ExplodeEnergy");
        Engine.Run(1.1f);
        Assert.False(boss.GetComponent<BossAnimation>().explode_energy);
        Assert.Equal(BossStates.StandardAttack, boss.state);
        Assert.Equal(60, boss.GetComponent<HealthScript>().health);
    }

    [Fact]
    public void AFrontSlashDoesNothingDuringTheSecondPatternButHurtsOtherwise()
    {
        BossStateMachine boss = Boss();
        // Far out at z 20, facing the player, with its hover height set to 1.
        boss.transform.position = new Vector3(5, 1, 20);
        boss.transform.forward = Vector3.back;
        boss.GetComponent<Hover>().UpdateYpos(1f);
        Engine.Frame();
        boss.state = BossStates.Pattern2;
        GameObject.Find("NinjaRH").GetComponent<Animator>().Play("Slash1");
        // 1.5 in front of the player, inside the slash; during Pattern2 the hit is expected to
        // take nothing.
        boss.transform.position = new Vector3(5, 1, -2.5f);
        Engine.Frame();
        Assert.Equal(60, boss.GetComponent<HealthScript>().health);
        boss.state = BossStates.Idle;
        boss.transform.position = new Vector3(5, 1, 20);
        // AttackEnd closes the first swing so the next Slash1 is a new one; outside the pattern
        // that hit is expected to take 2, 60 to 58.
        GameObject.Find("NinjaRH").GetComponent<Animator>().Play("AttackEnd");
        Engine.Frame();
        GameObject.Find("NinjaRH").GetComponent<Animator>().Play("Slash1");
        boss.transform.position = new Vector3(5, 1, -2.5f);
        Engine.Frame();
        Assert.Equal(58, boss.GetComponent<HealthScript>().health);
    }

    [Fact]
    public void ThePlayersDeathStopsTheAttacksAndSendsTheBossBack()
    {
        BossStateMachine boss = Boss();
        GameObject player = GameObject.Find("Player");
        player.transform.position = new Vector3(1, 1, -2); // not a whole number of steps from the centre
        boss.state = BossStates.Pattern1;
        boss.GetComponent<BossLogic>().ResetAttack1Values();
        Input.SetAxis("Vertical", 1f);
        // With forward input held for 1 s, the player is expected to end at the room centre's x
        // and z while the first pattern has bullets out.
        Engine.Run(1f);
        Assert.True(player.transform.position.x == 5f && player.transform.position.z == 3f);
        Assert.NotEmpty(boss.GetComponent<BossLogic>().BulletList);
        GameObject.Find("Player").GetComponent<HealthScript>().health = 0;
        Engine.Frame();
        // Axis values persist in the static Input until set again or reset, so the forward input
        // is cleared here.
        Input.SetAxis("Vertical", 0f);
        Assert.Equal(BossStates.Idle, boss.state);
        // The boss is expected back at its starting point in Idle, and its bullets gone one frame
        // later.
        Assert.Equal(new Vector3(5, 2, 6), boss.transform.position);
        Engine.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyBullet"));
    }

    [Fact]
    public void TheBossDiesInAnExplosion()
    {
        BossStateMachine boss = Boss();
        // 60 damage takes all 60 health; the fade is expected after one frame and the boss gone
        // after the next, leaving an explosion whose 0.5 s particles are expected gone within 1 s.
        boss.GetComponent<HealthScript>().HealthDec(60);
        Engine.Frame();
        Assert.True(boss.beginFade);
        Engine.Frame();
        Assert.True(boss == null);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Engine.Run(1f);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
    }
}
