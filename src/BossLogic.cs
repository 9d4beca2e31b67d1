/*
 * Runs the boss's attacks frame by frame for BossStateMachine, which calls Attack1 or Attack2
 * every frame until one returns true and calls StandardAttack to start a burst. Update counts down
 * the shared timers and, while BurstFireMode is set, fires a burst one ShootBullet per
 * BurstShotDelay until shotsfired reaches BurstShots, which isFireEnded then reports. BulletList
 * is shared by both patterns: Attack1 fills it with bullets and then launches them one at a time,
 * and Attack2 fills it with nodes and treats an empty list as the boss being hit. The phase timers
 * only count down, so ResetAttack1Values or ResetAttack2Values must run before each new pattern.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossLogic : MonoBehaviour {
    
    /// <summary>
    /// firstPart and secPart are Attack1 phase lengths in seconds: the first spawns bullets while
    /// spinning, the second only spins before the launches start.
    /// </summary>
    private float firstPart = 1f;
    private float secPart = 0.5f;
    /// <summary>
    /// bulletDelay is the gap in seconds between single launches in Attack1's last phase, and
    /// roomTop is the height the Attack2 particle system rises to before it starts charging.
    /// </summary>
    private float bulletDelay = 0.15f;
    private float roomTop = 6f;

    private GameObject RoomCenter;
    private GameObject bullet;

    public GameObject bossExplodeParticles;
    public ParticleSystem attack2Particles;
    public GameObject bossAttack2Node;
    public ParticleSystem attack2;
    
    public List<GameObject> BulletList = new List<GameObject>();
    /// <summary>
    /// Degrees the room root turns around Y on each frame of Attack1.
    /// </summary>
    private float rot = 2f;
    public GameObject bulletSpawnPoint;

    public GameObject firePointLeft;
    public GameObject firePointRight;

    private Vector3 startPos;

    public float Attack1TimeInterval;
    private float Attack1timer;
    /// <summary>
    /// thirdPart is the launch countdown, reloaded from bulletDelay after each launch, and size is
    /// the startSize at which emissionRate was last raised.
    /// </summary>
    private float thirdPart;
    private float size;

    private float attack2BulletTimer;
    public float attack2BulletDelay = 0.05f;
    
    private bool begin;
    public bool attackComplete = false;
    
    public bool BurstFireMode;
    public float BurstShotDelay = 0.1f;
    public float explosionDelay = 0.2f;
    /// <summary>
    /// Armed by Attack2 when the charge finishes, and counted down in Update, which applies the
    /// explosion damage when it reaches zero.
    /// </summary>
    public float explosionDelayTimer;
    public int BurstShots = 2;
    public float fireDelay = 0.3f;
    private float fireDelayTimer;
    /// <summary>
    /// Set equal to BurstShots in Start, so Update's burst condition stays false until
    /// StandardAttack resets it to 0.
    /// </summary>
    private int shotsfired;
    private bool fireComplete;
    private float burstShotCounter = 0f;

    private GameObject Player;

    public GameObject objtospawn;
    private GameObject tmpPart;

    public BossAnimation bani;

    public AudioClip SpawnBulletSound;
    public AudioClip ShootSound;
    public AudioClip ExplodeSound;

    void Start() {
        // Rotating this root in Attack1 turns everything under it around the root's vertical axis.
        RoomCenter = transform.root.gameObject;
        thirdPart = bulletDelay;
        startPos = transform.position;
        shotsfired = BurstShots;
        Player = GameObject.Find("Player");
        bani = GetComponent<BossAnimation>();
    }

    void Update() {
        // Sets timer for explosion and kills boss if timer elapses
        if (explosionDelayTimer > 0) {
            explosionDelayTimer -= Time.deltaTime;
            if (explosionDelayTimer <= 0) {
                explosionDelayTimer = 0;
                // The timer is clamped to exactly 0 above, so the 30 damage and the cleanup run
                // only once for each explosion.
                Player.GetComponent<HealthScript>().HealthDec(30); 
                tmpPart = (GameObject)Instantiate(
                    bossExplodeParticles, attack2.transform.position, Quaternion.identity);
                tmpPart.AddComponent<AutoDestroyParticleSys>();
                Destroy(attack2.gameObject);
                // The list is not cleared here; ResetAttack2Values clears it before the next
                // Attack2.
                for (int i = 0; i < BulletList.Count; i++) {
                    Destroy(BulletList[i]);
                }
            }
        }

        if (fireDelayTimer > 0) {
            fireDelayTimer -= Time.deltaTime;
            if (fireDelayTimer <= 0) {
                fireDelayTimer = 0;
            }
        }

        // Sets the delay for how long to wait before spawning a bullet
        if (Attack1timer > 0) {
            Attack1timer -= Time.deltaTime;
            if (Attack1timer <= 0) {
                Attack1timer = 0;
            }
        }

        // How long to wait before spawning bullets for attack 2
        if (attack2BulletTimer > 0) {
            attack2BulletTimer -= Time.deltaTime;
            if (attack2BulletTimer <= 0) {
                attack2BulletTimer = 0;
            }
        }

        // Starts shooting if the flag is set
        if (BurstFireMode) {
            if (burstShotCounter > 0) {
                burstShotCounter -= Time.deltaTime;
            }
            // The first shot fires right after StandardAttack because the counter is already at or
            // below zero; with BurstShots 3 and BurstShotDelay 0.5, the shots land at about 0, 0.5
            // and 1.0 seconds, and then fireComplete turns true.
            if (burstShotCounter <= 0 && shotsfired < BurstShots) {
                fireComplete = false;
                shotsfired++;
                burstShotCounter = BurstShotDelay;
                // Uses the prefab and spawn point stored by StandardAttack, so StandardAttack must
                // run before a burst can fire.
                ShootBullet(null, bullet);
            }
            if (shotsfired == BurstShots) {
                fireComplete = true;
            }
        }
    }

    /// <summary>
    /// Runs in three phases across repeated calls. First it spawns and spins, then it only spins
    /// for secPart, then it launches stored bullets one by one. It returns true only once firstPart
    /// has run out and BulletList is empty.
    /// </summary>
    public bool Attack1(GameObject Player, GameObject bullet, int intensity) {
        // For firstPart seconds the boss faces the room centre while the root turns rot degrees
        // each frame.
        if (firstPart > 0) {
            firstPart -= Time.deltaTime;
            if (firstPart <= 0) {
                firstPart = 0;
            }

            rot = 3f;
            Vector3 vectRoom = RoomCenter.transform.position - transform.position;
            vectRoom.Normalize();
            transform.forward = vectRoom;

            RoomCenter.transform.Rotate(new Vector3(0, 1, 0), rot);

            // The exact comparison with 0 works because Update clamps Attack1timer to 0; with an
            // interval of 0.1 s, the 1 s phase spawns about 10 bullets.
            if (Attack1timer == 0) {
                FireBullet(null, bullet);
                Attack1timer = Attack1TimeInterval;
            }
        } else if (BulletList.Count > 0) {
            if (secPart > 0) {
                RoomCenter.transform.Rotate(new Vector3(0, 1, 0), rot);
                secPart -= Time.deltaTime;

                if (secPart <= 0) {
                    begin = true;
                }
            }

            // Every bulletDelay seconds, the first non-null bullet is pushed along its own forward
            // with impulse 20 and removed. The break limits this to one launch per tick, so 10
            // bullets at 0.15 s take about 1.5 s.
            if (begin && thirdPart > 0) {
                thirdPart -= Time.deltaTime;

                if (thirdPart <= 0) {
                    thirdPart = bulletDelay;
                    for (int i = 0; i < BulletList.Count; i++) {
                        if (BulletList[i] != null) {
                            BulletList[i].rigidbody.AddForce(
                                                BulletList[i].transform.forward.normalized * 20f,
                                                ForceMode.Impulse);
                            BulletList.Remove(BulletList[i]);
                            break;
                        }
                    }
                }
            }
        } else {
            // Reached only after the first phase has ended and every bullet has left BulletList.
            return true;
        }
        return false;
    }

    /// <summary>
    /// Charges an energy ball at the boss. While it charges, it sprays bullets from the ball toward
    /// the room centre every attack2BulletDelay, raises the ball to roomTop at 1 unit per second,
    /// and then grows its startSize until 1.5, which sets off the explosion. It returns true either
    /// when every node in BulletList is gone or after the explosion has played out.
    /// </summary>
    public bool Attack2(GameObject Player, GameObject bullet, int intensity) {
        // Once the explosion is armed, completion waits until the animation's explode_energy flag
        // clears and the explosion timer has run down.
        if (attackComplete) {
            if (!bani.explode_energy && explosionDelayTimer <= 0) {
                return true;
            } else return false;
        }

        if (attack2 != null) {
            if (attack2BulletTimer == 0) {
                attack2BulletTimer = attack2BulletDelay;
                Vector3 toWard = RoomCenter.transform.position - attack2.transform.position;
                toWard.Normalize();
                GameObject clone;
                clone = (GameObject)Instantiate(
                    bullet, attack2.transform.position + toWard * 1.1f, transform.rotation);
                // The offset can be up to 2 units long, added to a unit direction, so bullets can
                // stray far from the centre line; the sum is normalised before the impulse of 15.
                Vector3 offSet = Random.insideUnitSphere * 2;
                clone.transform.forward = (offSet + toWard).normalized;
                clone.rigidbody.AddForce((toWard + offSet).normalized * 15, ForceMode.Impulse);
            }

            // Adding Time.deltaTime to y each frame raises the ball by 1 unit per second.
            if (attack2.transform.position.y <= roomTop) {
                Vector3 pos = attack2.transform.position;
                pos.y += Time.deltaTime;
                attack2.transform.position = pos;
            } else if (attack2.startSize < 1.5f) {
                attack2.startLifetime = attack2.startSpeed + Time.deltaTime * 10.0f;
                attack2.startSize += Time.deltaTime / 10f;
                // startSize grows by 0.1 per second, so each 0.01 step takes about 0.1 s and adds
                // 10 to the emission rate, about +100 per second.
                if (attack2.startSize - size >= 0.01f) {
                    size = attack2.startSize;
                    attack2.emissionRate += 10f;
                }
                bani.SetChargingEnergy(true);
                if (!GetComponentInParent<AudioSource>().isPlaying)
                    GetComponentInParent<AudioSource>().Play();
            } else {
                bani.SetChargingEnergy(false);
                if (GetComponentInParent<AudioSource>().isPlaying)
                    GetComponentInParent<AudioSource>().Stop();
                // Reaching size 1.5 ends the charge: the looping audio stops, the explode
                // animation starts, and explosionDelayTimer is armed so Update applies the player
                // damage after explosionDelay (0.2 s by default).
                bani.SetExplodeEnergy(true);
                AudioSource.PlayClipAtPoint(ExplodeSound, transform.position, 0.5f);
                explosionDelayTimer = explosionDelay;
                // Returns false here; on later frames the attackComplete check at the top decides
                // when the pattern is done.
                attackComplete = true;
                return false;
            }
        }
        // An empty list means every node has been pruned by the loop below, so the boss takes 30
        // damage, the charge is cancelled and the pattern ends.
        if (BulletList.Count == 0) {
            GetComponent<ModelOnDamageScript>().KenaHit();
            // Particles
            tmpPart = (GameObject)Instantiate(
                bossExplodeParticles, attack2.transform.position, Quaternion.identity);
            tmpPart.AddComponent<AutoDestroyParticleSys>();
            GetComponent<HealthScript>().HealthDec(30);
            bani.SetChargingEnergy(false);
            if (GetComponentInParent<AudioSource>().isPlaying)
                GetComponentInParent<AudioSource>().Stop();
            Destroy(attack2.gameObject);
            return true;
        } else {
            // Destroyed Unity objects compare equal to null, so this loop prunes destroyed nodes,
            // and the count reaching zero is how a later call detects the hit.
            for (int i = 0; i < BulletList.Count; i++) {
                if (BulletList[i] == null) {
                    BulletList.Remove(BulletList[i]);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The comparison is inclusive: health equal to crit_val counts as critical.
    /// </summary>
    public bool isHealthCritical(HealthScript myHp, int crit_val) {
        if (myHp.health <= crit_val)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Random.Range(0, 2) on ints returns 0 or 1, which picks the left or right slash and the
    /// matching fire point. Setting shotsfired to 0 reopens Update's burst loop, and the prefab is
    /// stored for ShootBullet.
    /// </summary>
    public void StandardAttack(GameObject Player, GameObject toSpawn) {
        AudioSource.PlayClipAtPoint(ShootSound, transform.position, 0.5f);
        int a = Random.Range(0, 2);
        if (a == 0) {
            bani.SetLeftSlash(true);
            bulletSpawnPoint = firePointLeft;
        } else {
            bani.SetRightSlash(true);
            bulletSpawnPoint = firePointRight;
        }
        fireDelayTimer = fireDelay;
        shotsfired = 0;
        bullet = toSpawn;
    }

    public void SpawnEnemies(List<GameObject> enemies) { }

	/// <summary>
	/// Restores the phase timers and the boss's start position and facing, so the next Attack1
	/// begins again at its first phase.
	/// </summary>
	public void ResetAttack1Values() {

        rot = 3f;
        Attack1timer = 0f;

        firstPart = 1f;
        secPart = 0.5f;
        begin = false;
        thirdPart = bulletDelay;

        // Clear only drops the references; objects still in the list are not destroyed here.
        BulletList.Clear();

        transform.position = startPos;
        transform.forward = (RoomCenter.transform.position - transform.position).normalized;
    }

    /// <summary>
    /// Spawns a fresh particle system at the boss and one node 1.5 units above each point. Each
    /// node gets DestroyOnCollide and a SpawnObjects aimed at the particle system (interval 0.3,
    /// speed 5). The nodes go into BulletList, where Attack2 counts them.
    /// </summary>
    public void ResetAttack2Values(List<GameObject> Points) {

        BulletList.Clear();

        attack2 = (ParticleSystem)Instantiate(
                                    attack2Particles, transform.position, Quaternion.identity);
        attack2.gameObject.AddComponent<AutoDestroyParticleSys>();
        // Baseline size for the emission-rate steps in Attack2.
        size = attack2.startSize;
        // Zero makes Attack2 fire its first spray bullet on the first frame.
        attack2BulletTimer = 0f;

        for (int i = 0; i < Points.Count; i++) {
            Vector3 tmp = new Vector3(0, 1.5f, 0);
            GameObject node = (GameObject)Instantiate(
                bossAttack2Node, Points[i].transform.position + tmp, Quaternion.identity);
            node.AddComponent<DestroyOnCollide>();
            SpawnObjects sb = node.AddComponent<SpawnObjects>();
            sb.targetToMoveTo = attack2.gameObject;
            sb.objToSpawn = objtospawn;
            sb.interval = 0.3f;
            sb.speed = 5;
            BulletList.Add(node);
        }
	}

    /// <summary>
    /// Fires a bullet in any direction the boss is currently facing
    /// </summary>
    /// <param name="eani"></param>
    /// <param name="bullet_prefab"></param>
    private void FireBullet(EnemyAnimation eani, GameObject bullet_prefab) {
        // Spawns the bullet 1.1 units ahead with no force, and adds it to BulletList so Attack1's
        // last phase can launch it later.
        GameObject cloned_bullet;
        cloned_bullet = (GameObject)Instantiate(
                            bullet_prefab, transform.position + transform.forward * 1.1f, transform.rotation);
        BulletList.Add(cloned_bullet);
        AudioSource.PlayClipAtPoint(SpawnBulletSound, cloned_bullet.transform.position);
    }

    /// <summary>
    /// Fires a bullet that will aim at the player and shoot forward with impulse
    /// </summary>
    /// <param name="eani"></param>
    /// <param name="bullet_prefab"></param>
    private void ShootBullet(EnemyAnimation eani, GameObject bullet_prefab) {
        // Aims at the player's position at the moment of firing; the bullet appears 0.9 units from
        // the spawn point toward the player and gets an impulse of 25.
        Vector3 toWard = Player.transform.position - bulletSpawnPoint.transform.position;
        GameObject cloned_bullet;
        cloned_bullet = (GameObject)Instantiate(
                            bullet_prefab, bulletSpawnPoint.transform.position + toWard.normalized * 0.9f, transform.rotation);
        cloned_bullet.rigidbody.AddForce(
                            toWard.normalized * 25f, ForceMode.Impulse);
    }

    /// <summary>
    /// Stays true after a burst's last shot until the next burst fires its first shot.
    /// </summary>
    public bool isFireEnded() {
        return fireComplete;
    }
}
