/*
 * Drives one enemy as a state machine that runs in FixedUpdate. Each physics step first advances
 * the shared timers (spawn delay, strafe pause, shot cooldown, burst fire and the scaling warning
 * sphere), then branches on EnemyType and the current States value to walk a path, turn, strafe,
 * shoot, melee or shield. Movement follows node lists from the sibling PathFinder component,
 * indexed by currentNode, and a handshake between LookAtSomething and the turning flag decides
 * when the enemy turns and when it steps toward a node. Other scripts change state through
 * EnemyReact, PathfindToLastSeen, ReturnBack, GoToPatrolState and OnTriggerEnter, while Update
 * only latches the player's attack buttons for the shield check. Start must run before
 * FixedUpdate, because it finds the player, the patrol point children, the warning sphere and the
 * animation component that the branches use.
 */
using UnityEngine;
using UnityEngine.UI;

public class Patrol : MonoBehaviour
{

    /// <summary>
    /// Counts down each physics step while positive; within this class only Start and that
    /// countdown touch it.
    /// </summary>
    private float addedtimer;
    public EnemyTypes EnemyType;
    /// <summary>
    /// Degrees of misalignment within which LookAtSomething starts its 0.3 s snap timer; at the
    /// default 45, a target within 45 degrees of forward snaps into place after 0.3 s.
    /// </summary>
    public float angleSnap = 45.0f;
    private GameObject PatrolPoint1;
    private GameObject PatrolPoint2;
    private GameObject attackWarning;
    private GameObject Player;
    /// <summary>
    /// Grid cell of the chase target, recorded when a path is planned; on reaching a node the enemy
    /// re-plans only if the target's current cell differs in either of the first two entries.
    /// </summary>
    private int[] playerGridPos;
    public float DetectionRadius;
    public float DetectionBreakRadius;
    public float MoveSpeed;
    public float ChaseSpeed;
    public float TurnSpeed;
    public float ChaseTime;
    /// <summary>
    /// Seconds left in Shield_Self; each blocked attack press sets it to 1.5.
    /// </summary>
    private float blocktime = 0.0f;
    /// <summary>
    /// Set in Update and consumed in FixedUpdate.
    /// </summary>
    bool attackPressed;
    /// <summary>
    /// Becomes true once LookAtSomething reports the enemy is aimed at its node. While it is true,
    /// the path branches step toward the node. Passing the node clears it, so the next node must be
    /// aimed at before moving.
    /// </summary>
    bool turning;
    /// <summary>
    /// Seconds accumulated while within angleSnap of the target; at 0.3 the facing is forced onto
    /// the target and this resets to 0.
    /// </summary>
    float time;
    /// <summary>
    /// Spawn position captured in Start; ReturnBack and the shield enemy's no-path fallback both
    /// head back here.
    /// </summary>
    private Vector3 positionBeforeChase = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Direction LookAtSomething turns toward; while turning is set it is kept between calls, so
    /// the enemy holds the heading chosen when it aligned with a node.
    /// </summary>
    private Vector3 targetDir = new Vector3(0.0f, 0.0f, 0.0f);

    public bool hit;

    public float strafeSpeed = 1.0f;

    /// <summary>
    /// Seconds between attacks; in burst mode the warning sphere animates over ShotCooldown minus
    /// the burst's length (BurstShots * BurstShotDelay).
    /// </summary>
    public float ShotCooldown;
    public float BurstShotDelay = 0.1f;
    
    public int BurstShots = 2;

    public GameObject bullet_prefab;

    public float bulletSpeed;
    float strafeDelay = 0.3f;
    /// <summary>
    /// Spawn delay in seconds before the state is reset to startState.
    /// </summary>
    float delaytimer = 0.5f;
    /// <summary>
    /// Seconds until the next shot or melee swing. The value -1 from Start skips the countdown
    /// until the first attack. After that it clamps at 0, so "&lt;= 0" means ready.
    /// </summary>
    private float shoottimer;

    public Vector3 bulletOffset;

    public States startState;

    public float minAngle = 10f;
    public float maxAngle = 60f;

    public float ChaseRange;

    /// <summary>
    /// Current behaviour state read by every branch of FixedUpdate.
    /// </summary>
    public States state;
    PathFinder pf;
    /// <summary>
    /// Every path request sets this to -1, and LookAtSomething accepts a TurnSpeed-degree alignment
    /// only while currentNode differs from it.
    /// </summary>
    private int addedNode;
    /// <summary>
    /// Index into the current path; Start sets 1 and every later path request sets 2, and an index
    /// at or past the path's Count means the end was reached.
    /// </summary>
    private int currentNode;
    Vector3 originalforward;

    /// <summary>
    /// Written as (1, t, t, 1) during the cooldown, so the green and blue channels fall with the
    /// shot countdown, from white toward red.
    /// </summary>
    Vector4 color = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);

    public float ShootDistanceVarianceMax;
    
    public bool BurstFireMode;
    /// <summary>
    /// Shots fired in the current burst; setting it to 0 starts a burst, and it equals BurstShots
    /// while no burst runs.
    /// </summary>
    int shotsfired = 0;
    /// <summary>
    /// Seconds until the next bullet of a running burst.
    /// </summary>
    float burstShotCounter;

    public bool strafing;
    /// <summary>
    /// Pause at a reached strafe point. While it is nonzero, the ranged strafer may fire. When it
    /// runs out, strafing is cleared so a new point is picked.
    /// </summary>
    float strafeTimer = 0.0f;
    public LayerMask IgnoredLayers;

    /// <summary>
    /// MoveSpeed as configured, restored by ReturnBack after EnemyReact raises MoveSpeed to
    /// ChaseSpeed.
    /// </summary>
    float OrigMoveSpeed;
    public AudioClip ShootSound;

    EnemyAnimation enemyAni;

    public HealthScript pHp;

    /// <summary>
    /// Position recorded just before a melee strafer lunges; Melee_And_Return paths back to it.
    /// </summary>
    Vector3 posBeforeAttack;

    /// <summary>
    /// Set by PreventSpawnCheck to skip the spawn-delay reset.
    /// </summary>
    bool spawned;

    public WarnSphere scalingattackwarning;
    
    /// <summary>
    /// Countdown driving WarnSphere.Expand: a fifth of the warn window when a burst starts, or 0.3
    /// s after a single shot.
    /// </summary>
    float expandoutTimer;

    public ParticleSystem Boss_Kill_Particles;
    // Use this for initialization
    void Start()
    {
        // ChaseSpeed is derived here, overriding any Inspector value: MoveSpeed 4 gives 6.
        // EnemyReact switches MoveSpeed to it, and ReturnBack restores OrigMoveSpeed.
        ChaseSpeed = MoveSpeed * 1.5f;
        OrigMoveSpeed = MoveSpeed;
        // Forced to 1.5 units per second, replacing both the field default and any Inspector
        // value.
        strafeSpeed = 1.5f;
        pf = GetComponent<PathFinder>();

        // GetComponentsInChildren includes this object's own transform; children are matched by
        // exact name.
        Transform[] allChildren = gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform child in allChildren)
        {
            if (child != null && child.name == "PatrolPoint1")
            {
                PatrolPoint1 = child.gameObject;
            }
            else if (child != null && child.name == "PatrolPoint2")
            {
                PatrolPoint2 = child.gameObject;
            }
            else if (child != null && child.name == "attackWarnSphere")
            {
                scalingattackwarning = child.gameObject.GetComponent<WarnSphere>();
            }
        }
        // Missing patrol points log a warning only for non-boss, non-shield enemies; the two
        // shield types skip the warning.
        if (EnemyType != EnemyTypes.Boss && (PatrolPoint1 == null || PatrolPoint2 == null))
        {
            if(EnemyType != EnemyTypes.ShieldEnemy_Melee && EnemyType != EnemyTypes.ShieldEnemy_Ranged)
                Debug.Log("WARNING, PATROL POINTS ARE NULL " + this.name);
        }
        else
        {
            if (EnemyType != EnemyTypes.Boss)
            {
                // Detaching keeps the points fixed in the world as the enemy moves, and
                // deactivating hides them; later code reads only their positions.
                PatrolPoint1.transform.parent = null;
                PatrolPoint2.transform.parent = null;
                PatrolPoint1.SetActive(false);
                PatrolPoint2.SetActive(false);
            }
        }
        turning = false;
        addedtimer = 0f;
        addedNode = -1;
        // Starting at BurstShots keeps the burst loop in FixedUpdate idle until a branch resets
        // the count to 0.
        shotsfired = BurstShots;
        Player = GameObject.Find("Player");
        pHp = Player.GetComponent<HealthScript>();
        state = startState;
        // -1 stops the cooldown block in FixedUpdate from running before the first attack.
        shoottimer = -1.0f;
        currentNode = 1;
        positionBeforeChase = transform.position;
        originalforward = transform.forward;
        // Only enemies with a first patrol point call FindCorrectGrid, passing that point and the
        // current position.
        if (PatrolPoint1 != null)
        {
            pf.FindCorrectGrid(PatrolPoint1.transform.position,transform.position);
        }
        enemyAni = GetComponent<EnemyAnimation>();
    }
    // A press is kept for the next physics step, since a frame may have none.
    void Update()
    {
        if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2"))
            attackPressed = true;
    }
    void FixedUpdate()
    {
        // Copying then clearing the latch consumes each press in exactly one physics step, even
        // when several Update calls fall between two steps.
        bool pressed = attackPressed;
        attackPressed = false;
        // Bosses do nothing per step here; they act only through EnemyReact.
        if (EnemyType == EnemyTypes.Boss)
            return;
        // Until PreventSpawnCheck runs, an enemy with a first patrol point waits 0.5 s and then
        // reverts to startState, overriding any state set meanwhile. The timer stops once it drops
        // below zero, so the reset happens once.
        if (!spawned)
        {
            if (delaytimer > 0f)
            {
                if (PatrolPoint1 != null)
                {
                    delaytimer -= Time.deltaTime;
                    if (delaytimer < 0f)
                    {
                        state = startState;
                    }
                }
            }
        }
        // When the pause runs out it is clamped to exactly 0, which the strafe branches test by
        // equality before starting a new pause.
        if (strafeTimer > 0)
        {
            strafeTimer -= Time.deltaTime;
            if (strafeTimer <= 0.0f)
            {
                strafeTimer = 0.0f;
                strafing = false;
            }
        }
        if (addedtimer > 0.0f)
        {
            addedtimer -= Time.deltaTime;
        }
        
        // While a burst is armed but unfired, the expand timer is reset each step to a fifth of
        // the warn window: ShotCooldown 2, BurstShots 2 and BurstShotDelay 0.1 give (2 - 0.2) / 5
        // = 0.36 s.
        if (shotsfired == 0 && BurstFireMode)
        {
            expandoutTimer = (ShotCooldown - (BurstShots * BurstShotDelay)) / 5;
        }

        // Expand receives the remaining fraction of that fifth, falling from about 1 toward 0 over
        // 0.36 s in the example above.
        if (expandoutTimer >= 0.0f && scalingattackwarning != null)
        {
            expandoutTimer -= Time.deltaTime;
            scalingattackwarning.Expand(expandoutTimer / ((ShotCooldown - (BurstShots * BurstShotDelay)) / 5));   
        }
        // cooldown is the time left after the burst's shots; the warning contracts only inside it,
        // and only in states other than Not_Alerted and Return_back.
        if (shoottimer >= 0.0f)
        {
            float cooldown = ShotCooldown - (BurstShots * BurstShotDelay);
            if (shoottimer <= cooldown && state != States.Not_Alerted && state != States.Return_back)
            {
                float t = shoottimer / cooldown;
                if (t < 0.0f)
                    t = 0.0f;
                color.y = color.z = t;
                // Splits the window into five phases. With cooldown 1.8 and shoottimer 1.0, t =
                // 0.556, phase = (int)(1.0 / 0.36) = 2 and wait = 0.72, so Contract gets 3 and a
                // progress of 1 - 0.28 / 0.36 ≈ 0.22 through the current fifth.
                int phase = (int)(shoottimer / (cooldown / 5.0f));
                float wait = phase * (cooldown / 5.0f);
                // Skips the exact 0 that the clamp below produces once the cooldown has finished.
                if (scalingattackwarning != null && shoottimer != 0.0f)
                {
                    scalingattackwarning.Contract((5 - phase), 1.0f - ((shoottimer - wait) / (cooldown / 5.0f)), t);
                }
            }
            shoottimer -= Time.deltaTime;
            if (shoottimer <= 0.0f)
                shoottimer = 0.0f;
        }

        // Fires one bullet each BurstShotDelay until shotsfired reaches BurstShots. With 2 shots
        // and a 0.1 s delay, the first goes out the step after the burst is armed and the second
        // 0.1 s later. Each shot resets shoottimer to ShotCooldown.
        if (BurstFireMode)
        {
            if (burstShotCounter > 0.0f)
                burstShotCounter -= Time.deltaTime;
            if (burstShotCounter <= 0.0f && shotsfired < BurstShots)
            {
                shotsfired++;
                burstShotCounter = BurstShotDelay;
                FireBullet(enemyAni);
            }
        }

        // Once the player's health is at or below 0, an engaged enemy clears its warning and heads
        // back; unalerted and patrolling enemies are left alone.
        if (pHp != null && pHp.health <= 0 && state != States.Return_back && state != States.Not_Alerted && state != States.Patrol1 && state != States.Patrol2)
        {
            if (scalingattackwarning != null)
            {
                scalingattackwarning.Reset();
            }
            expandoutTimer = 0.0f;
            ReturnBack();
            return;
        }

        if (enemyAni.enemyHit)
        {
        }
        
        // The five non-shield, non-boss types share this state machine.
        if (EnemyType == EnemyTypes.PatrolMelee || EnemyType == EnemyTypes.PatrolRanged
            || EnemyType == EnemyTypes.StaticRanged
            || (EnemyType == EnemyTypes.PatrolRangedStrafer) || (EnemyType == EnemyTypes.PatrolMeleeStrafer))
        {
            if (state == States.Not_Alerted)
            {
                enemyAni.enemyRun = false;
            }
            //Check state here, then move to the target, check if Player is seen in sight
            if (state == States.Patrol1 || state == States.Patrol2 || state == States.Return_back || state == States.Follow_Path_to_Player || state == States.Shoot_Chase_Player || state == States.Move_To_Last_Seen)
            {
                // Path states handle one node at a time: turn toward it through LookAtSomething,
                // then move until the node is level with or behind the facing direction.
                Vector3 destination = new Vector3(0.0f, 0.0f, 0.0f);
                // With no path, every path state falls back to ReturnBack, including Return_back
                // itself, which re-requests its path home.
                if (!pf.pathFound())
                {
                    //no path found
                    ReturnBack();
                    return;
                }
                if (pf.pathFound())
                {
                    // Reaching the end picks the next state. The patrol states ping-pong between
                    // the two points. StartSearch sets Follow_Path_to_Player, so the patrol state
                    // is assigned after it.
                    if (currentNode >= pf.getPath().Count)
                    {
                        //index out of bounds, at the end, if we are returning back set to search for player again
                        //if search for player, shoot at player
                        //if we are chasing a player last seen, set this guy to survey around
                        if (state == States.Return_back)
                        {
                            enemyAni.enemyAim = enemyAni.enemyAttack = enemyAni.enemyRun = false;
                            state = startState;
                            transform.forward = originalforward;
                            return;
                        }
                        else if (state == States.Shoot_Chase_Player)
                        {
                            state = States.Stay_and_Shoot;
                            return;
                        }
                        else if (state == States.Move_To_Last_Seen)
                        {
                            state = States.Survey_Surroundings;
                            return;
                        }
                        else if (state == States.Patrol1)
                        {
                            StartSearch(PatrolPoint2.transform.position);
                            state = States.Patrol2;
                            return;
                        }
                        else if (state == States.Patrol2)
                        {
                            StartSearch(PatrolPoint1.transform.position);
                            state = States.Patrol1;
                            return;
                        }
                        else
                        {
                            // Remaining states, such as Follow_Path_to_Player, end differently by
                            // type: PatrolMelee attacks, a melee strafer that finished its lunge
                            // resumes strafing, and other types restart patrolling from
                            // PatrolPoint1.
                            if (EnemyType == EnemyTypes.PatrolMelee)
                            {
                                state = States.Attack_Melee;
                                enemyAni.enemyRun = false;
                                return;
                            }
                            else if (EnemyType == EnemyTypes.PatrolMeleeStrafer && state == States.Follow_Path_to_Player)
                            {
                                state = States.Strafe_And_Melee;
                                strafing = false;
                                return;
                            }
                            else
                            {
                                //Start the search backwards
                                StartSearch(PatrolPoint1.transform.position);
                                state = States.Patrol1;
                                return;
                            }

                        }
                    }
                    // The node is flattened to the enemy's height so aiming and movement stay
                    // horizontal.
                    destination = (Vector3)pf.getPath()[currentNode];
                    destination.y = transform.position.y;
                }
                enemyAni.enemyRun = true;
                // Until aimed, the enemy only turns; it starts moving once LookAtSomething sets
                // turning.
                if (!turning)
                {
                    LookAtSomething(destination);
                }
                else
                {
                    destination.y = transform.position.y;
                    Vector3 MovePosition = Vector3.zero;
                    if (state == States.Follow_Path_to_Player){
                        // Step length per physics step: MoveSpeed 10 at a 0.02 s step moves 0.02 *
                        // 10 / 75 ≈ 0.0027 units when following the player, or 0.002 units
                        // otherwise.
                        MovePosition = Vector3.MoveTowards(transform.position, destination, Time.deltaTime * MoveSpeed / 75.0f);
                    }else
                        MovePosition = Vector3.MoveTowards(transform.position, destination, Time.deltaTime * MoveSpeed / 100.0f);

                    rigidbody.MovePosition(MovePosition);
                    Vector3 targetV = destination - transform.position;
                    // A dot product at or below 0.01 means the node is beside or behind the facing
                    // direction, so it counts as passed; turning is cleared so the next node is
                    // aimed at first.
                    if (Vector3.Dot(transform.forward, targetV) <= 0.01f)
                    {
                        turning = false;

                        if (state == States.Patrol1 || state == States.Patrol2)
                        {
                            currentNode++;
                        }
                        else if (state == States.Return_back)
                        {
                            currentNode++;
                        }
                        else if (state == States.Follow_Path_to_Player)
                        {
                            // Re-plans only when the player has moved to a different grid cell
                            // since planning; otherwise it advances to the next node.
                            int[] newPlayerGridPos = pf.grid.GetGridPosition(Player.transform.position);
                            if (newPlayerGridPos[0] != playerGridPos[0] || newPlayerGridPos[1] != playerGridPos[1])
                            {
                                //recalculate
                                currentNode = 2;
                                addedNode = -1;
                                pf.BeginSearch(Player.transform.position, transform.position);
                                state = States.Follow_Path_to_Player;
                                playerGridPos = pf.grid.GetGridPosition(Player.transform.position);
                            }
                            else
                            {
                                currentNode++;
                            }
                        }
                        else if (state == States.Shoot_Chase_Player)
                        {
                            // The chase target is the point DetectionRadius - 2 from the player on
                            // the enemy's side: with DetectionRadius 10 and the enemy 20 units
                            // east of the player, it lies 8 units east of the player.
                            targetV = transform.position - Player.transform.position;
                            targetV.y = 0.0f;
                            targetV.Normalize();
                            targetV = Player.transform.position + targetV * (DetectionRadius - 2.0f);
                            int[] newPlayerGridPos = pf.grid.GetGridPosition(targetV);
                            if (newPlayerGridPos[0] != playerGridPos[0] || newPlayerGridPos[1] != playerGridPos[1])
                            {
                                //recalculate
                                currentNode = 2;
                                pf.BeginSearch(targetV, transform.position);
                                state = States.Shoot_Chase_Player;
                                playerGridPos = newPlayerGridPos;
                            }
                            else
                            {
                                currentNode++;
                            }   
                        }
                        else if (state == States.Move_To_Last_Seen)
                        {
                            currentNode++;
                        }
                    }
                }
            }
            else if (state == States.Strafe_And_Shoot)
            {
                // The ranged strafer aims at the player and fires only while paused at a strafe
                // point (strafeTimer nonzero); otherwise it picks and walks to new strafe points.
                Vector3 destination = Vector3.zero;
                enemyAni.enemyRun = false;
                enemyAni.enemyAim = true;
                Vector3 playerpos = Player.transform.position;
                if (LookAtSomething(playerpos, true))
                {
                    // Needs the cooldown finished, the strafe pause running and CheckAim passing;
                    // in burst mode it only arms the burst that the loop above fires.
                    if (shoottimer <= 0.0f && (strafeTimer != 0.0f) && enemyAni.CheckAim())
                    {
                        if (!BurstFireMode)
                        {
                            FireBullet(enemyAni);
                        }
                        else
                        {
                            shotsfired = 0;
                        }
                    }
                }
                // Picks a new strafe point. It rotates the player-to-enemy offset by a random
                // angle in [minAngle, maxAngle] to a random side, then places the point a random
                // distance from the player, between DetectionRadius / 3 and DetectionRadius.
                // DetectionRadius 12 gives 4 to 12 units.
                if (!strafing)
                {
                    Vector3 otherpos = transform.position - playerpos;
                    int i = 0;
                    while (true)
                    {
                        i++;
                        Vector3 newpos;
                        float fangle = UnityEngine.Random.Range(minAngle, maxAngle);
                        // Integer Random.Range excludes its upper bound, so this is 0 or 1, an
                        // even choice of side; the negated angle is treated as a right strafe.
                        int e = UnityEngine.Random.Range(0, 2);
                        bool right = false;
                        if (e == 1)
                        {
                            fangle *= -1.0f;
                            right = true;
                        }
                        newpos = Quaternion.AngleAxis(fangle, transform.up) * otherpos;
                        newpos.Normalize();
                        newpos *= UnityEngine.Random.Range(DetectionRadius / 3.0f, DetectionRadius);
                        newpos += playerpos;
                        // Points on a wall cell, or with no path, are retried. After 200 attempts
                        // the step gives up and the next step starts over.
                        if (!pf.grid.isWall(newpos))
                        {
                            strafing = true;
                            pf.BeginSearch(newpos, transform.position);
                            if (!pf.pathFound())
                            {
                                if (i > 200)
                                {
                                    return;
                                }
                                continue;
                            }
                            if (right)
                            {
                                enemyAni.enemyStrafeRight = true;
                                enemyAni.enemyStrafeLeft = false;
                            }
                            else
                            {
                                enemyAni.enemyStrafeLeft = true;
                                enemyAni.enemyStrafeRight = false;
                            }
                            if (!enemyAni.enemyStrafeTrigger)
                            {
                                enemyAni.enemyStrafeTrigger = true;
                            }
                            // StartSearch plans the same point again, resets currentNode to 2 and
                            // records its grid cell; the strafe state is then put back.
                            StartSearch(newpos);
                            state = States.Strafe_And_Shoot;
                            break;
                        }
                        else if (i > 200)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    if (pf.pathFound())
                    {
                        // At the end of the strafe path, a 3 to 6.01 s pause starts, but only
                        // while strafeTimer is 0, and the strafe animation flags are cleared. When
                        // the pause runs out, the top of FixedUpdate clears strafing and a new
                        // point is chosen.
                        if (currentNode >= pf.getPath().Count)
                        {
                            if (strafeTimer == 0.0f)
                            {
                                strafeTimer = UnityEngine.Random.Range(3.0f, 6.01f);
                            }
                            enemyAni.enemyStrafeRight = false;
                            enemyAni.enemyStrafeLeft = false;
                            return;
                        }
                        destination = (Vector3)pf.getPath()[currentNode];
                        destination.y = transform.position.y;
                    }
                    // Strafing moves the transform directly at strafeSpeed units per second, not
                    // through the rigidbody, and counts a node as reached within 1 unit.
                    Vector3 NextPosition = Vector3.MoveTowards(transform.position, destination, Time.deltaTime * strafeSpeed);
                    transform.position = NextPosition;
                    if (Vector3.Distance(transform.position, destination) < 1.0f)
                    {
                        currentNode++;
                    }
                }
            }
            else if(state == States.Strafe_And_Melee)
            {
                // The melee strafer circles like the ranged one. When it is aimed and its cooldown
                // is done, it records its position and lunges along a path to the player.
                Vector3 destination = Vector3.zero;
                enemyAni.enemyRun = false;
                Vector3 playerpos = Player.transform.position;
                if (LookAtSomething(playerpos, true))
                {
                    if(shoottimer <= 0.0f)
                    {
                        // posBeforeAttack is where Melee_And_Return later sends the enemy back to.
                        posBeforeAttack = transform.position;
                        StartSearch();
                        currentNode = 1;
                        state = States.Follow_Path_to_Player;
                    }
                }
                if (!strafing)
                {
                    Vector3 otherpos = transform.position - playerpos;

                    int i = 0;
                    while (true)
                    {
                        i++;
                        Vector3 newpos;
                        // Unlike the ranged strafer, the angle range is fixed at 20 to 60 degrees
                        // and the offset is not rescaled, so the new point keeps the enemy's
                        // current distance from the player.
                        float fangle = UnityEngine.Random.Range(20.0f, 60.0f);
                        int e = UnityEngine.Random.Range(0, 2);
                        bool right = false;
                        if (e == 1)
                        {
                            fangle *= -1.0f;
                            right = true;
                        }
                        newpos = Quaternion.AngleAxis(fangle, transform.up) * otherpos;
                        newpos += playerpos; 
                        if (!pf.grid.isWall(newpos))
                        {
                            strafing = true;
                            pf.BeginSearch(newpos, transform.position);
                            if (!pf.pathFound())
                            {
                                if (i > 200)
                                {
                                    return;
                                }
                                continue;
                            }
                            if (right)
                            {
                                enemyAni.enemyStrafeRight = true;
                                enemyAni.enemyStrafeLeft = false;
                            }
                            else
                            {
                                enemyAni.enemyStrafeLeft = true;
                                enemyAni.enemyStrafeRight = false;
                            }
                            if (!enemyAni.enemyStrafeTrigger)
                            {
                                enemyAni.enemyStrafeTrigger = true;
                            }
                            StartSearch(newpos);
                            state = States.Strafe_And_Melee;
                            break;
                        }
                        else if (i > 200)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    if (pf.pathFound())
                    {
                        if (currentNode >= pf.getPath().Count)
                        {
                            if (strafeTimer == 0.0f)
                            {
                                // Pauses here are shorter, 0.5 to 1.5 s, before the next point.
                                strafeTimer = UnityEngine.Random.Range(0.5f, 1.5f);
                            }
                            enemyAni.enemyStrafeRight = false;
                            enemyAni.enemyStrafeLeft = false;
                            return;
                        }
                        destination = (Vector3)pf.getPath()[currentNode];
                        destination.y = transform.position.y;
                    }
                    Vector3 NextPosition = Vector3.MoveTowards(transform.position, destination, Time.deltaTime * strafeSpeed);
                    transform.position = NextPosition;
                    if (Vector3.Distance(transform.position, destination) < 1.0f)
                    {
                        currentNode++;
                    }
                }
            }
            else if (state == States.Stay_and_Shoot)
            {
                // Stays in place facing the player, shooting whenever aimed and off cooldown.
                enemyAni.enemyRun =  false;


                enemyAni.enemyAim = true;
                // When the burst has finished, the attack animation flag is cleared.
                if (shotsfired == BurstShots && BurstFireMode)
                {
                    enemyAni.enemyAttack = false;
                }

                Vector3 destination = Player.transform.position;
                // If not yet aimed at the player, the run animation plays while turning.
                if (LookAtSomething(destination,true))
                {
                    //fire
                    if (shoottimer <= 0.0f && enemyAni.CheckAim())
                    {
                        if (!BurstFireMode)
                        {
                            FireBullet(enemyAni);
                        }
                        else
                        {
                            shotsfired = 0;
                        }
                    }
                }
                else
                {
                    enemyAni.enemyAttack = false;
                    enemyAni.enemyRun = true;
                    enemyAni.enemyAim = false;

                }
                // StaticRanged never leaves this state by itself.
                if (EnemyType == EnemyTypes.StaticRanged)
                {
                    return;
                }

                // Distance is measured in 3D, height included; beyond DetectionBreakRadius nothing
                // happens here.
                float distance = Vector3.Distance(transform.position, Player.transform.position);
                //if the player runs out of range, start following the player again
                if (distance < DetectionBreakRadius && distance > DetectionRadius)
                {
                    // Chases toward the same ring point DetectionRadius - 2 from the player that
                    // Shoot_Chase_Player uses, restarting at node 2.
                    Vector3 chasePoint = transform.position - Player.transform.position;
                    chasePoint.y = 0.0f;
                    chasePoint.Normalize();
                    chasePoint = Player.transform.position + chasePoint * (DetectionRadius - 2.0f);
                    currentNode = 2;
                    addedNode = -1;
                    pf.BeginSearch(chasePoint, transform.position);
                    state = States.Shoot_Chase_Player;
                    playerGridPos = pf.grid.GetGridPosition(chasePoint);
                }
            }
            else if (state == States.Melee_And_Return)
            {
                // Entered from OnTriggerEnter: keeps facing the player until the attack animation
                // ends, then paths back to posBeforeAttack.
                LookAtSomething(Player.transform.position,true);

                if (!enemyAni.CheckAttackAnimation())
                {
                    enemyAni.enemyAttack = false;
                    enemyAni.enemyAim = false;
                    // StartSearch sets Follow_Path_to_Player, which is replaced right after.
                    StartSearch(posBeforeAttack);
                    state = States.Return_To_Strafe;
                }
            }
            else if(state == States.Return_To_Strafe)
            {
                // Walking back always plays the left strafe animation and keeps facing the player.
                enemyAni.enemyStrafeLeft = true;
                enemyAni.enemyStrafeRight = false;
                if (!enemyAni.enemyStrafeTrigger)
                {
                    enemyAni.enemyStrafeTrigger = true;
                }
                Vector3 destination = Vector3.zero;

                LookAtSomething(Player.transform.position, true);

                if (pf.pathFound())
                {
                    if (currentNode >= pf.getPath().Count)
                    {
                        state = States.Strafe_And_Melee;
                        strafing = false;
                        // The next lunge waits a random 0.5 s to twice ShotCooldown; ShotCooldown
                        // 1 gives 0.5 to 2 s.
                        shoottimer = UnityEngine.Random.Range(0.5f, ShotCooldown * 2.0f);
                        return;
                    }
                    destination = (Vector3)pf.getPath()[currentNode];
                    destination.y = transform.position.y;
                }
                Vector3 NextPosition = Vector3.MoveTowards(transform.position, destination, Time.deltaTime * strafeSpeed);
                transform.position = NextPosition;
                if (Vector3.Distance(transform.position, destination) < 1.0f)
                {
                    currentNode++;
                }
             
            }
            else if (state == States.Attack_Melee)
            {
                // Faces the player on the horizontal plane, swings each time the cooldown ends,
                // and chases again once the player is ChaseRange or farther away.
                Vector3 ForwardOverride = Player.transform.position - transform.position;
                ForwardOverride.y = 0.0f;
                ForwardOverride.Normalize();
                transform.forward = ForwardOverride;

                if (shoottimer <= 0.0f)
                {
                    enemyAni.enemyAim = true;
                    enemyAni.enemyAttack = true;
                    shoottimer = ShotCooldown;
                }
                float distance = Vector3.Distance(transform.position, Player.transform.position);
                    if (distance >= ChaseRange)
                    {
                    currentNode = 2;
                    addedNode = -1;
                    pf.BeginSearch(Player.transform.position, transform.position);
                    state = States.Follow_Path_to_Player;
                    playerGridPos = pf.grid.GetGridPosition(Player.transform.position);        
                }
                //attack once here
            }
        }
        else if (EnemyType == EnemyTypes.ShieldEnemy_Melee || EnemyType == EnemyTypes.ShieldEnemy_Ranged)
        {
            // Shield enemies share one rule: a latched attack press while the enemy faces the
            // player's side (positive dot product) starts or extends a 1.5 s block.
            if (state != States.Not_Alerted)
            {

                Vector3 pos = Player.transform.position - transform.position;
                pos.y = 0.0f;
                if (pressed)
                {
                    if (Vector3.Dot(pos.normalized, transform.forward) > 0.0f)
                    {
                        blocktime = 1.5f;
                        // The pre-block state is saved in startState so Shield_Self can restore
                        // it; after a block, startState no longer holds its Inspector value.
                        if (state != States.Shield_Self)
                        {
                            startState = state;
                        }
                        // Velocity is only zeroed on a non-kinematic rigidbody.
                        if (!rigidbody.isKinematic)
                        {
                            rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
                        }
                        state = States.Shield_Self;
                    }
                }
            }
            if (state == States.Not_Alerted)
            {
                Vector3 enemy_groundpos = transform.position;
                Vector3 player_groundpos = Player.transform.position;
                enemy_groundpos.y = 0.0f;
                player_groundpos.y = 0.0f;
                // Unalerted shield enemies react only when hit is set and the player is within
                // DetectionRadius on the ground plane; hit is cleared in either case.
                if (hit)
                {
                    hit = false;
                    if (Vector3.Distance(enemy_groundpos, player_groundpos) <= DetectionRadius)
                    {
                        if (EnemyType == EnemyTypes.ShieldEnemy_Melee)
                        {
                            StartSearch();
                        }
                        else if (EnemyType == EnemyTypes.ShieldEnemy_Ranged)
                        {
                            //start firing mode
                            state = States.Attack_Ranged;
                        }
                    }
                    return;
                }
            }
            else if (state == States.Attack_Ranged)
            {
                enemyAni.enemyRun = false;
                enemyAni.enemyAim = true;

                Vector3 destination = Player.transform.position;
                if (LookAtSomething(destination,true))
                {
                    //fire
                    if (shoottimer <= 0.0f)
                    {
                        if (!BurstFireMode)
                        {
                            FireBullet(enemyAni);
                        }
                        else
                        {
                            shotsfired = 0;
                        }
                    }
                }
                else
                {
                    enemyAni.enemyAttack = false;
                }
            }
            else if(state == States.Follow_Path_to_Player || state == States.Return_back || state == States.Move_To_Last_Seen)
            {
                Vector3 destination = new Vector3(0.0f, 0.0f, 0.0f);
                // With no path, this branch heads back to positionBeforeChase directly rather than
                // calling ReturnBack.
                if (!pf.pathFound())
                {
                    turning = false;
                    state = States.Return_back;
                    currentNode = 2;
                    addedNode = -1;
                    pf.BeginSearch(positionBeforeChase, transform.position);
                    return;
                }
                if (pf.pathFound())
                {
                    // The melee shield enemy stops one node early (Count - 1) to attack;
                    // Return_back is excluded, so walking home never triggers an attack.
                    if (state != States.Return_back && EnemyType == EnemyTypes.ShieldEnemy_Melee && currentNode >= pf.getPath().Count -1 )
                    {
                        state = States.Attack_Melee;
                        enemyAni.enemyRun = false;
                        return;
                    }
                    if (currentNode >= pf.getPath().Count)
                    {
                        if (EnemyType == EnemyTypes.ShieldEnemy_Ranged && state != States.Return_back && state != States.Move_To_Last_Seen)
                        {
                            state = States.Attack_Ranged;
                            enemyAni.enemyRun = false;
                            return;
                        }
                        else if (state == States.Return_back)
                        {
                            state = States.Idle;
                            enemyAni.enemyRun = false;
                            transform.forward = originalforward;
                            return;
                        }
                        else if (state == States.Move_To_Last_Seen)
                        { 
                            state = States.Survey_Surroundings;
                            return;
                        }
                    }
                    destination = (Vector3)pf.getPath()[currentNode];
                    destination.y = transform.position.y;
                }
                // Every walk in this branch plays the strafe-right animation.
                enemyAni.enemyStrafeRight = true;

                if (!enemyAni.enemyStrafeTrigger)
                {
                    enemyAni.enemyStrafeTrigger = true;
                }
                if (!turning)
                {
                    LookAtSomething(destination);
                }
                else
                {
                    // targetV keeps the node's height difference, because destination is flattened
                    // only after it is taken.
                    Vector3 targetV = destination - transform.position;
                    destination.y = transform.position.y;
                    Vector3 MovePosition = Vector3.MoveTowards(transform.position, destination, Time.deltaTime * MoveSpeed / 100.0f);
                    rigidbody.MovePosition(MovePosition);
                    if (Vector3.Dot(transform.forward, targetV) <= 0.01f)
                    {
                        turning = false;

                        // The node advances before the re-plan check, unlike in the patrol branch.
                        currentNode++;

                        if (state == States.Follow_Path_to_Player)
                        {
                            int[] newPlayerGridPos = pf.grid.GetGridPosition(Player.transform.position);
                            if (newPlayerGridPos[0] != playerGridPos[0] || newPlayerGridPos[1] != playerGridPos[1])
                            {
                                // On a player cell change, the ranged shield enemy re-plans to the
                                // ring point DetectionRadius - 2 from the player, while the melee
                                // one re-plans straight to the player.
                                if (EnemyType == EnemyTypes.ShieldEnemy_Ranged)
                                {
                                    targetV = transform.position - Player.transform.position;
                                    targetV.y = 0.0f;
                                    targetV.Normalize();
                                    targetV = Player.transform.position + targetV * (DetectionRadius - 2.0f);
                                    StartSearch(targetV);

                                    return;
                                }
                                turning = false;
                                currentNode = 2;
                                addedNode = -1;
                                pf.BeginSearch(Player.transform.position, transform.position);
                                state = States.Follow_Path_to_Player;
                                playerGridPos = pf.grid.GetGridPosition(Player.transform.position);
                            }
                        }
                    }
                }
            }
            else if(state == States.Attack_Melee)
            {

                enemyAni.enemyAim = true;
                Vector3 ForwardOverride = Player.transform.position - transform.position;
                ForwardOverride.y = 0.0f;
                ForwardOverride.Normalize();
                transform.forward = ForwardOverride;

                if (shoottimer <= 0.0f)
                {
                    enemyAni.enemyAim = true;
                    enemyAni.enemyAttack = true;
                    shoottimer = ShotCooldown;
                }
                float distance = Vector3.Distance(transform.position, Player.transform.position);
                if (distance >= ChaseRange)
                {
                    turning = false;
                    currentNode = 2;
                    addedNode = -1;
                    pf.BeginSearch(Player.transform.position, transform.position);
                    state = States.Follow_Path_to_Player;
                    playerGridPos = pf.grid.GetGridPosition(Player.transform.position);
                }
            }
            else if (state == States.Shield_Self)
            {
                // The block makes the enemy kinematic with a solid collider and disables
                // DestroyBulletsOnTriggerEnter; when blocktime runs out, it restores both and
                // returns to the saved state.
                enemyAni.enemyRun = false;
                enemyAni.enemyAim = false;
                enemyAni.enemyAttack = false;
                rigidbody.isKinematic = true;
                collider.isTrigger = false;
                MonoBehaviour blck = GetComponent<DestroyBulletsOnTriggerEnter>();

                if (blck != null)
                {
                    blck.enabled =false;
                }
                blocktime -= Time.deltaTime;
                if (blocktime <= 0.0f)
                {
                    state = startState;

                    if (blck != null)
                    {
                        blck.enabled = true;
                    }
                    rigidbody.isKinematic = false;
                    collider.isTrigger = true;
                }
            }
        }
    }

    /// <summary>
    /// Turns toward dest at a rate set by the player's slow-time flag and returns true once aimed.
    /// A true result also sets turning, which the path branches read as permission to move.
    /// </summary>
    bool LookAtSomething(Vector3 dest, bool correcting = false)
    {
        // The direction is recomputed when unset, when correcting (aiming at the player), or
        // before alignment. During a path step, the direction chosen at alignment is kept. y
        // copies forward's y so the turn does not change pitch.
        if (targetDir.magnitude == 0.0f || correcting || !turning)
        {
            targetDir = dest - transform.position;
            targetDir.y = transform.forward.y;
        }
        // A destination at the world origin skips rotation entirely.
        if(dest != Vector3.zero)
        {
            FirstPersonController script = Player.GetComponent<FirstPersonController>();
            if (script)
            {
                if (script.SlowTime)
                {
                    // RotateTowards takes a step in radians: TurnSpeed 2 at a 0.02 s step turns
                    // 0.04 rad during slow time, and 2.5 times that, 0.1 rad, otherwise.
                    float singleStep = Time.deltaTime * TurnSpeed;

                    transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, targetDir, singleStep, 0.0f));
                }
                else
                {
                    float singleStep = Time.deltaTime * TurnSpeed * 2.5f;

                    transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, targetDir, singleStep, 0.0f));
                }
            }
            else
            {
                // Without a FirstPersonController on the player, it turns at three times the rate
                // and allows a magnitude change of 0.1.
                float singleStep = Time.deltaTime * TurnSpeed * 3.0f;

                transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(transform.forward, targetDir, singleStep, 0.1f));
            }
        }

        // Staying within angleSnap degrees for 0.3 s in total snaps the facing exactly onto the
        // target; time accumulates across calls and resets only on a snap.
        if ((Vector3.Angle(transform.forward, targetDir) - angleSnap) < 0.01f)
        {
            time += Time.deltaTime;
            if (time >= 0.3f)
            {
                if (targetDir != Vector3.zero)
                {
                    transform.forward = targetDir;
                }
                turning = true;
                time = 0f;
                return true;
            }
        }
        // Otherwise, being within TurnSpeed degrees counts as aimed, so TurnSpeed 2 accepts 2
        // degrees of error.
        if(currentNode != addedNode)
        {
            if (Vector3.Angle(transform.forward, targetDir) <= 1.0f * TurnSpeed)
            {
                turning = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Spawns a bullet one unit ahead plus bulletOffset, plays the sound and pushes it with an
    /// impulse of bulletSpeed, then starts the cooldown.
    /// </summary>
    void FireBullet(EnemyAnimation eani)
    {
        eani.enemyAttack = true;//start the ani
        GameObject b = (GameObject)Instantiate(bullet_prefab, transform.position + transform.forward + bulletOffset, transform.rotation);
        // Start2 is called right after Instantiate, before Unity runs the bullet's own Start.
        b.GetComponent<DamageOnCollide>().Start2();
        AudioSource.PlayClipAtPoint(ShootSound, transform.position);
        // The spread is added to the unit forward vector before normalizing: a variance of 0.1
        // tilts the shot at most asin(0.1) ≈ 5.7 degrees.
        Vector3 spread = UnityEngine.Random.insideUnitSphere * ShootDistanceVarianceMax;
        b.rigidbody.AddForce((transform.forward + spread).normalized * bulletSpeed, ForceMode.Impulse);
        shoottimer = ShotCooldown;
        if (!BurstFireMode)
        {
            // Single shots start a 0.3 s expand; in burst mode, FixedUpdate sets the expand timer
            // when the burst is armed.
            expandoutTimer = 0.3f;
        }
    }

    /// <summary>
    /// Plans a path to the player's current position, restarts at node 2, sets
    /// Follow_Path_to_Player and records the player's cell for the re-plan check; callers wanting
    /// another state overwrite it afterwards.
    /// </summary>
    void StartSearch()
    {
        currentNode = 2;
        addedNode = -1;
        pf.BeginSearch(Player.transform.position, transform.position);
        state = States.Follow_Path_to_Player;

        playerGridPos = pf.grid.GetGridPosition(Player.transform.position);

    }
    /// <summary>
    /// Same as above for any point; the recorded cell is the point's, so later re-plan checks
    /// compare the player's cell against it.
    /// </summary>
    void StartSearch(Vector3 endpos)
    {
        currentNode = 2;
        addedNode = -1;
        pf.BeginSearch(endpos, transform.position);
        state = States.Follow_Path_to_Player;
        playerGridPos = pf.grid.GetGridPosition(endpos);
    }
    /// <summary>
    /// Move_To_Last_Seen never re-plans, so no grid cell is recorded; clearing strafing makes a
    /// strafer pick a fresh point afterwards.
    /// </summary>
    public void PathfindToLastSeen(Vector3 endpos)
    {
        strafing = false;
        currentNode = 2;
        addedNode = -1;
        pf.BeginSearch(endpos, transform.position);
        state = States.Move_To_Last_Seen;
    }
    public bool PlayerInSight()
    {
        return PlayerInSight(transform.position);
    }
    /// <summary>
    /// True only when a ray from the enemy's own position toward the player, up to DetectionRadius,
    /// first hits a collider tagged Player.
    /// </summary>
    public bool PlayerInSight(Vector3 mypos)
    {
        RaycastHit hit;
        Vector3 playerPos = Player.transform.position - mypos;

        // Sets one bit per listed layer, then complements the mask so the ray tests every other
        // layer.
        int ignoreMask = 1 << 9;
        ignoreMask |= 1 << 12;
        ignoreMask |= 1 << 13;
        ignoreMask |= 1 << 19;
        ignoreMask |= 1 << 20;
        ignoreMask |= 1 << 17;
        ignoreMask |= 1 << 28;
        ignoreMask = ~ignoreMask;

        if (Physics.Raycast(transform.position, playerPos, out hit, DetectionRadius,ignoreMask))
        {
            if (hit.collider.tag != "Player")
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        //this part of code is only reached if the raycast hits the player
        return true;
    }
    /// <summary>
    /// Alert response: MoveSpeed is raised to ChaseSpeed even when the state is left unchanged by
    /// the early return.
    /// </summary>
    public void EnemyReact()
    {
        MoveSpeed = ChaseSpeed;
        if (state == States.Stay_and_Shoot || state == States.Follow_Path_to_Player)
        {
            return;
        }
        if(EnemyType == EnemyTypes.PatrolRanged || EnemyType == EnemyTypes.StaticRanged)
        {
            state = States.Stay_and_Shoot;
        }            
        else if (EnemyType == EnemyTypes.PatrolRangedStrafer)
        {
            //Begin strafing routine
            strafing = false;
            state = States.Strafe_And_Shoot;
        }else if(EnemyType == EnemyTypes.PatrolMeleeStrafer && state != States.Strafe_And_Melee)
        {
            shoottimer = UnityEngine.Random.Range(0.5f, ShotCooldown * 2.0f);
            strafing = false;
            state = States.Strafe_And_Melee;
        }
        else if (EnemyType == EnemyTypes.PatrolMelee && state != States.Follow_Path_to_Player)
        {
            
            // Within 2 units the melee enemy attacks at once; otherwise it paths to the player and
            // records the player's cell.
            if (Vector3.Distance(Player.transform.position, transform.position) < 2.0f)
            {
                state = States.Attack_Melee;
            }
            else
            {
                currentNode = 2;
                addedNode = -1;
                pf.BeginSearch(Player.transform.position, transform.position);
                state = States.Follow_Path_to_Player;
                playerGridPos = pf.grid.GetGridPosition(Player.transform.position);
            }
        }
        else if (EnemyType == EnemyTypes.ShieldEnemy_Melee || EnemyType == EnemyTypes.ShieldEnemy_Ranged)
        {
            if (EnemyType == EnemyTypes.ShieldEnemy_Melee)
            {
                StartSearch();
            }
            else if (EnemyType == EnemyTypes.ShieldEnemy_Ranged)
            {
                state = States.Attack_Ranged;
            }
        }
        else if(EnemyType == EnemyTypes.Boss)
        {
            // A boss reaction removes 100 health from the player and spawns particles 3 units
            // above the boss, with AutoDestroyParticleSys attached.
            Player.GetComponent<HealthScript>().HealthDec(100);
            GameObject particles = (GameObject)Instantiate(Boss_Kill_Particles.gameObject, transform.position + new Vector3(0.0f,3.0f,0.0f), Quaternion.identity);
            
            particles.AddComponent<AutoDestroyParticleSys>();
            
        }
    }
    /// <summary>
    /// On touching the player, melee types switch straight to attacking.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            // An enemy with a DetectionScript ignores touches until it is alerted; one without
            // that component always reacts.
            if (GetComponent<DetectionScript>() && !GetComponent<DetectionScript>().alerted)
            {
                return;
            }
            if (EnemyType == EnemyTypes.PatrolMelee)
            {
                state = States.Attack_Melee;
                enemyAni.enemyRun = false;
            }
            if (EnemyType == EnemyTypes.PatrolMeleeStrafer)
            {
                // The melee strafer swings once and clears its strafe animation flags;
                // Melee_And_Return then walks it back.
                state = States.Melee_And_Return;
                enemyAni.enemyRun = false;
                enemyAni.enemyAim = true;
                enemyAni.enemyAttack = true;
                enemyAni.enemyStrafeTrigger = false;
                enemyAni.enemyStrafeLeft = false;
                enemyAni.enemyStrafeRight = false;
            }
        }
    }

    /// <summary>
    /// Heads back and clears strafe animation, MoveSpeed boost and warning sphere. PatrolMelee and
    /// PatrolRanged return to PatrolPoint1 and need it set; other types return to their spawn
    /// position.
    /// </summary>
    public void ReturnBack()
    {
        enemyAni.enemyStrafeTrigger = false;
        enemyAni.enemyStrafeLeft = false;
        enemyAni.enemyStrafeRight = false;
        currentNode = 2;
        MoveSpeed = OrigMoveSpeed;
        addedNode = -1;
        if(EnemyType == EnemyTypes.PatrolMelee || EnemyType == EnemyTypes.PatrolRanged)
        {
            pf.BeginSearch(PatrolPoint1.transform.position, transform.position);
        }
        else
        {
            pf.BeginSearch(positionBeforeChase, transform.position);
        }
        state = States.Return_back;
        if (scalingattackwarning != null)
        {
            scalingattackwarning.Reset();
        }
    }

    /// <summary>
    /// Restarts patrolling toward PatrolPoint1, which must exist; the Patrol1 state replaces the
    /// one StartSearch sets.
    /// </summary>
    public void GoToPatrolState()
    {
        StartSearch(PatrolPoint1.transform.position);
        state = States.Patrol1;
    }

    /// <summary>
    /// Called to skip the 0.5 s spawn-delay state reset in FixedUpdate.
    /// </summary>
    public void PreventSpawnCheck()
    {
        spawned = true;
    }

    /// <summary>
    /// Clears only the run flag, leaving the other animation flags as they are.
    /// </summary>
    public void setToIdleAnimation()
    {
        enemyAni.enemyRun = false;
    }
}
