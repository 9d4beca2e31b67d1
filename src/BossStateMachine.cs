/*
 * Chooses which boss behaviour runs each frame and handles teleporting, the warning sphere and
 * resets. Update first deals with the death fade and the player's death, then counts down
 * BossAttackTimer, which picks a random special pattern when it runs out, and BossNormalTimer,
 * which paces standard bursts and drives the sphere's contraction. After that it runs the branch
 * for the current state. Pattern1 and Pattern2 call BossLogic.Attack1 or Attack2 every frame until
 * it returns true, then switch back to StandardAttack and rearm the special timer, which
 * BeginAttacks also sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossStateMachine : MonoBehaviour {

    public GameObject spawnParticles;
    public BossStates state;
    public BossStates startState;

    private GameObject Player;
    private HealthScript pHp, myHp;
    private BossLogic Boss;

    public List<GameObject> BossPoints;
    public GameObject bulletToSpawn;
    public WarnSphere warningSphere;

    /// <summary>
    /// BossSpecialInterval is the number of seconds between special patterns, BossNormalInterval is
    /// the length of one standard burst cycle, timeleft is the warning window captured when a burst
    /// ends, and counter counts bursts toward shootTimeBefPosSwitch.
    /// </summary>
    public float BossSpecialInterval = 0;
    private float BossAttackTimer = 0;
    public float BossNormalInterval = 0;
    private float BossNormalTimer = 0;
    private float timeleft;
    public int shootTimeBefPosSwitch = 0;
    private int counter = 0;

    /// <summary>
    /// expandTimer at 0 or above means the warning sphere is expanding, and -1 switches the expand
    /// block off; expandTime is the divisor for the expansion fraction.
    /// </summary>
    private float expandTimer;
    private float interval;
    public float expandTime;
    private Vector3 startpos;

    public bool beginFade;
    public float fadeOutSpeed;

    private GameObject tmpPart;

    public AudioClip DisappearSound;
    public AudioClip ReappearSound;
    public AudioClip DieSound;

    // Use this for initialization
    void Start() {
        startpos = transform.position;
        Player = GameObject.Find("Player");
        pHp = Player.GetComponent<HealthScript>();
        state = startState;
        myHp = GetComponent<HealthScript>();
        Boss = GetComponent<BossLogic>();
        for (int i = 0; i < BossPoints.Count; i++) {
            // Unparenting the points keeps them fixed in the world when the boss or its root moves
            // or turns.
            BossPoints[i].transform.parent = null;
        }

        // Finds the warning sphere by the child name "attackWarnSphere"; if several children
        // match, the last one wins.
        Transform[] allChildren = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren) {
            if (child != null) {
                if (child.name == "attackWarnSphere") {
                    warningSphere = child.gameObject.GetComponent<WarnSphere>();
                }
            }
        }
    }

    // Update is called once per frame
    void Update() {

        // Destroy takes effect at the end of the frame, so the rest of this Update still runs
        // once.
        if (beginFade) {
            AudioSource.PlayClipAtPoint(DieSound, transform.position);
            tmpPart = (GameObject)Instantiate(
                Boss.bossExplodeParticles, transform.position, Quaternion.identity);
            tmpPart.AddComponent<AutoDestroyParticleSys>();
            Destroy(gameObject);
        }


        // While the player's health is at or below zero, this runs every frame: it cancels the
        // active pattern, idles the boss, clears the timers and skips all state logic.
        if (pHp.health <= 0) {
            StopAttacks();
            state = BossStates.Idle;
            BossAttackTimer = BossNormalTimer = 0;
            interval = 0;
            expandTimer = 0;
            warningSphere.Reset();

            return;
        }

        // Sets the attack time of the boss
        if (BossAttackTimer > 0) {
            BossAttackTimer -= Time.deltaTime;
            if (BossAttackTimer <= 0) {
                counter = 0;
                warningSphere.Reset();
                // An even chance between the two patterns. Pattern1 is reset right away, while
                // Pattern2 only clears attackComplete; its values are set in the Pattern2 branch
                // once the boss reaches the centre.
                int AttackType = Random.Range(0, 2);
                if (AttackType == 0) {
                    tmpPart = (GameObject)Instantiate(spawnParticles, transform.position, Quaternion.identity);
                    tmpPart.AddComponent<AutoDestroyParticleSys>();
                    state = BossStates.Pattern2;
                    Boss.attackComplete = false;
                } else {
                    Boss.ResetAttack1Values();
                    tmpPart = (GameObject)Instantiate(spawnParticles, transform.position, Quaternion.identity);
                    tmpPart.AddComponent<AutoDestroyParticleSys>();
                    state = BossStates.Pattern1;
                }
                BossAttackTimer = 0;
            }
        }

        if (BossNormalTimer > 0) {
            BossNormalTimer -= Time.deltaTime;
            if (BossNormalTimer <= 0) {
                BossNormalTimer = 0;
            }

            if (Boss.isFireEnded()) {

                expandTimer = -1; // Stops expansion and starts warning interval

                // timeleft is captured once per window, because the expand block zeroes it at each
                // new burst; adding deltaTime back undoes the decrement already taken this frame.
                if (timeleft == 0) {
                    timeleft = BossNormalTimer + Time.deltaTime;
                }
                if (interval == 0) {
                    interval = timeleft / warningSphere.boltAmount;
                }

                float ratio = BossNormalTimer / timeleft;
                if (ratio < 0) {
                    ratio = 0;
                }

                // The window is cut into fifths. For example, with timeleft 2 and BossNormalTimer
                // 1.3, each slice is 0.4, phase is 3 and wait is 1.2, so Contract gets 2, 1 -
                // 0.1/0.4 = 0.75 and a ratio of 0.65.
                int phase = (int)(BossNormalTimer / (timeleft / 5));
                float wait = phase * (timeleft / 5);

                if (warningSphere != null) {
                    warningSphere.Contract((5 - phase),
                                            1 - ((BossNormalTimer - wait) / (timeleft / 5)), ratio);
                }
            }
        }

        #region Warning Bolt
        // Once it clamps to 0, expandTimer stays at or above 0, so Expand(0) keeps being called
        // until the burst's end sets it to -1. It also zeroes timeleft and interval each frame so
        // the next window recomputes them.
        if (expandTimer >= 0) {
            timeleft = interval = 0;
            expandTimer -= Time.deltaTime;
            if (expandTimer <= 0) {
                expandTimer = 0;
            }
            warningSphere.Expand(expandTimer / expandTime);
        }
        #endregion

        #region State Machine
        if (state == BossStates.Dead) {

        } else if (state == BossStates.StandardAttack) {
            // A new burst starts when BossNormalTimer has been clamped to exactly 0.
            if (BossNormalTimer == 0) {
                // With shootTimeBefPosSwitch 3, bursts one to three fire from the current spot and
                // the fourth teleports first; counter is reset when a special pattern starts.
                if (counter == shootTimeBefPosSwitch) {
                    counter = 0;
                    StandardAttackPositioning();
                }

                counter++;

                Vector3 tmp = Player.transform.position - transform.position;
                transform.forward = tmp.normalized;
                // The integer Random.Range excludes its maximum, so a burst has 3 or 4 shots.
                Boss.BurstShots = Random.Range(3, 5);
                Boss.StandardAttack(Player, bulletToSpawn);
                // The shots are spread over the interval minus one second. For example, an
                // interval of 3 with 4 shots gives a 0.5 s delay and expandTimer = 4 * 0.5 / 2 = 1
                // s.
                Boss.BurstShotDelay = ((BossNormalInterval - 1) / Boss.BurstShots);
                BossNormalTimer = BossNormalInterval;
                expandTimer = (Boss.BurstShots * Boss.BurstShotDelay) / 2;
            }
        } else if (state == BossStates.Pattern1) {
			// Freezes the player every frame and carries the player to the root at 10 units per
			// second before Attack1 runs; movement resumes when Attack1 returns true or in
			// StopAttacks.
			Player.GetComponent<FirstPersonController>().StopPlayerMovement();
            if (TransportTarget(Player, transform.root.transform.position)) {
                Boss.bani.SetFlyingClockWise(true);
                if (Boss.Attack1(Player, bulletToSpawn, 0)) {
                    StandardAttackPositioning();
                    state = BossStates.StandardAttack;
                    BossAttackTimer = BossSpecialInterval;
					Player.GetComponent<FirstPersonController>().ResumePlayerMovement();
                }
            }
        } else if (state == BossStates.Pattern2) {
            if (TransportTarget(Boss.gameObject, transform.root.transform.position)) {
                // ResetAttack2Values runs only once per pattern: afterwards attack2 is non-null,
                // and after the explosion attackComplete stays true.
                if (Boss.attack2 == null && !Boss.attackComplete) {
                    Boss.ResetAttack2Values(BossPoints);
                }
                if (Boss.Attack2(Player, bulletToSpawn, 0)) {
                    StandardAttackPositioning();
                    state = BossStates.StandardAttack;
                    BossAttackTimer = BossSpecialInterval;
                    GetComponent<Hover>().UpdateYpos(2f);
                }
            }
        }
        #endregion
    }

    public void BeginAttacks() {
        StandardAttackPositioning();
        state = BossStates.StandardAttack;
        BossAttackTimer = BossSpecialInterval;
    }

    /// <summary>
    /// Moves the boss to the BossPoint whose flattened offset from the player has the smallest dot
    /// product with the player's forward, which is the point most behind the player. The starting
    /// value of 9999 lets almost any point win, and with no points the boss goes to the origin. The
    /// height is always set to 2.
    /// </summary>
    public void StandardAttackPositioning() {
        AudioSource.PlayClipAtPoint(DisappearSound, transform.position, 0.5f);
        tmpPart = (GameObject)Instantiate(spawnParticles, transform.position, Quaternion.identity);
        tmpPart.AddComponent<AutoDestroyParticleSys>();
        Vector3 tmpVect;
        float dot = 9999;
        Vector3 pos = new Vector3(0, 0, 0);
        for (int i = 0; i < BossPoints.Count; i++) {
            tmpVect = BossPoints[i].transform.position;
            tmpVect.y = Player.transform.position.y;
            tmpVect -= Player.transform.position;
            if (Vector3.Dot(Player.transform.forward, tmpVect) < dot) {
                dot = Vector3.Dot(Player.transform.forward, tmpVect);
                pos = BossPoints[i].transform.position;
                pos.y = 2;
                GetComponent<Hover>().UpdateYpos(pos.y);
            }
        }
        transform.position = pos;
        AudioSource.PlayClipAtPoint(ReappearSound, transform.position, 0.5f);
        tmpPart = (GameObject)Instantiate(spawnParticles, transform.position, Quaternion.identity);
        tmpPart.AddComponent<AutoDestroyParticleSys>();
    }

	/// <summary>
	/// Removes the active pattern's objects, then returns the boss to its start position and hover
	/// height and frees the player's movement.
	/// </summary>
	private void StopAttacks(){
		if(state == BossStates.Pattern1){			
			for(int i = 0; i < Boss.BulletList.Count; i++){
				Destroy(Boss.BulletList[i]);
			}
		}else if(state == BossStates.Pattern2){			
			Destroy(Boss.attack2);
			for(int i = 0; i < Boss.BulletList.Count; i++){
				Destroy(Boss.BulletList[i]);
			}
		}
        warningSphere.Reset();
		transform.position = startpos;
        GetComponent<Hover>().UpdateYpos(startpos.y);
		Player.GetComponent<FirstPersonController>().ResumePlayerMovement();
        counter = 0;
	}

    /// <summary>
    /// Returns true when the target matches dest exactly in x and z, regardless of y, or is within
    /// 0.05 units of dest, in which case it snaps there. Otherwise it moves the target toward dest
    /// at 10 units per second and returns false.
    /// </summary>
    private bool TransportTarget(GameObject target, Vector3 dest) {

        if (target.transform.position.x == dest.x)
            if(target.transform.position.z == dest.z)
                return true;

        if (Vector3.Distance(target.transform.position, dest) < 0.05f) {
            target.transform.position = dest;
            return true;
        }

        target.transform.position = Vector3.MoveTowards(target.transform.position, dest, 10 * Time.deltaTime);
        // The hover height follows only an object named "Boss".
        if (target.name == "Boss")
            GetComponent<Hover>().UpdateYpos(target.transform.position.y);
        return false;
    }
}
