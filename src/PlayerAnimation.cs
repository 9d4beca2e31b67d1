/*
 * Runs an Animator for a first-person hand each Update, from public flags set elsewhere (run,
 * attack, block, shoot) and from the Animator's current state. An object named "NinjaLH" only
 * throws: it raises ThrowShurinken, calls FirstPersonShooting.Shoot once when the Throw state is
 * reached, and clears the flag at EndThrow. Any other object runs the sword logic. That covers
 * random slash choice with slash sounds, a trail shown during swings, slow and reverse playback
 * set through playSpeed and playReverse, and block states that also write CharBlock on the
 * player's FirstPersonController. Tutorial mode freezes everything, and fade, death or pause reset
 * the flags.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour {
    /// <summary>
    /// Falls back to this GameObject in Start when left unset.
    /// </summary>
    public GameObject player_prefab;
    public GameObject sword_prefab;
    protected Animator anim;

    /// <summary>
    /// When true, Update returns at once and leaves the Animator as it was. OnOffTutorial sets it.
    /// </summary>
    public bool tutorialMode = false;
    public bool playerRun;
    public bool playerAttack;
    public bool playerBlock;
    public bool playerBackStab;
    public bool playerReverse;
    public bool playerBlockSuccess;
    public bool playerBlockPerfect;
    public bool playerBlockBreak;
    public bool playerBlockShake;
    public bool playerBlockRelease;
    public bool playerShoot;
    /// <summary>
    /// Makes sure Shoot is called once per visit to the Throw state. It is cleared when a new throw
    /// starts or when EndThrow consumes playerShoot.
    /// </summary>
    private bool playerShot = false;

    public AudioClip slash1, slash2, slash3, slash4;
    /// <summary>
    /// Clip played when an attack begins. The slash roll happens after the sound, so this holds the
    /// clip picked by the previous roll.
    /// </summary>
    private AudioClip slashuse;

    private FirstPersonController pcc;
    private GameObject pl;

    private TrailRenderer tr;

    /// <summary>
    /// Seconds left on a slow set by playSpeed. When it runs out, slowSpeed returns to 0 and
    /// anim.speed to 1.
    /// </summary>
    private float SlowTimer;
    /// <summary>
    /// Negative playback speed chosen by playReverse and applied while playerReverse holds.
    /// </summary>
    private float reverseSpeed;
    /// <summary>
    /// Zero means no speed has been set, and Update then uses 0.8 during the late part of a slash.
    /// </summary>
    private float slowSpeed;

    /// <summary>
    /// Count how many times in a row each of the four slash bands has been rolled.
    /// </summary>
    private int randCounter1, randCounter2, randCounter3, randCounter4;

    /// <summary>
    /// Countdown in seconds after which TrailUpdate hides the trail. trailcd1 is the value it is
    /// re-armed with.
    /// </summary>
    private float trailtimer = 0.0f;
    private float trailcd1 = 0.01f;

    void Start()
    {
        anim = this.GetComponent<Animator>();
        if (player_prefab == null)
        {
            player_prefab = this.gameObject;
        }
        pl = GameObject.Find("Player");
        pcc = pl.GetComponent<FirstPersonController>();
        slashuse = slash1;
        if (player_prefab == null) { //if player prefab has not been set, do nothing
        }
        playerRun = false;
        playerAttack = false;
        playerBlock = false;
        playerBlockRelease = true;
        // The left hand never looks up a trail, and every sword path below relies on tr being
        // found among the children here.
        if (this.name != "NinjaLH")
        {
            tr = this.GetComponentInChildren<TrailRenderer>();
            tr.enabled = false;
        }
    }

    void TrailUpdate()
    {
        // Counts down only while armed and hides the trail on the frame it reaches zero.
        if(trailtimer > 0) {
            trailtimer -= Time.deltaTime;
            if(trailtimer <= 0f) {
                tr.enabled = false;
            }
        }
    }

    void Update()
    {
        //Freeze animation when game is paused
        if (tutorialMode)
        {
            return;
        }
        // Checked before either hand's logic. resetAnimation clears the bools for this hand's
        // role, so an action held through a fade, death or pause does not resume mid-way.
        if (!GameObject.Find("GUI Fade").GetComponent<Fade>().IsFadeOutComplete() || pl.GetComponent<HealthScript>().health <= 0 || pl.GetComponent<PlayerGUI>().GetPauseGame())
        {
            resetAnimation();
            return;
        }
        //swinging katana
        if (this.name != "NinjaLH")
        {
            TrailUpdate();
            if (pl.GetComponent<HealthScript>().health <= 0)
            {

                tr.enabled = false;
            }
            if (SlowTimer > 0)
            {
                SlowTimer -= Time.deltaTime;
                if (SlowTimer <= 0)
                {
                    SlowTimer = 0;
                    slowSpeed = 0;
                    anim.speed = 1;
                }
            }
            // In any Slash state, once the transition's normalized time passes 0.3, playback slows
            // to slowSpeed: 0.8 by default, or the value from playSpeed. Otherwise speed goes back
            // to 1.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Slash1") || anim.GetCurrentAnimatorStateInfo(0).IsName("Slash2") || anim.GetCurrentAnimatorStateInfo(0).IsName("Slash3") || anim.GetCurrentAnimatorStateInfo(0).IsName("Slash4"))
            {
                if (anim.GetAnimatorTransitionInfo(0).normalizedTime > 0.3f) {
                    // Arming only when expired means TrailUpdate hides the trail about trailcd1
                    // seconds, in practice the next frame, after the swing reaches this point.
                    if(trailtimer <= 0f) {
                        trailtimer = trailcd1;
                    }
                    if(slowSpeed == 0) {
                        slowSpeed = 0.8f;
                    }
                    anim.speed = slowSpeed;
                    // Without a running playSpeed timer, the value is cleared after use so the
                    // next frame picks 0.8 again.
                    if (SlowTimer <= 0)
                        slowSpeed = 0;
                    //Play Slow move
                }
                else {
                    anim.speed = 1.0f;
                }
            }
            else {
                anim.speed = 1.0f;
            }

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Slash1") || anim.GetCurrentAnimatorStateInfo(0).IsName("Slash2") || anim.GetCurrentAnimatorStateInfo(0).IsName("Slash3") || anim.GetCurrentAnimatorStateInfo(0).IsName("Slash4"))
            {
                // A slash playing backwards at the negative speed from playReverse ends once its
                // normalized time passes -0.7, by jumping straight to AttackEnd with normal speed.
                if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime < -0.7f)
                {
                    tr.enabled = false;
                    playerReverse = false;
                    anim.speed = 1;
                    anim.SetBool("ReverseEnd", true);
                    anim.Play("AttackEnd");
                }
            }
            // Applied after the slow step, so a reverse overrides any speed set above in the same
            // frame.
            if (playerReverse)
            {
                anim.speed = reverseSpeed;
            }

            //Opertion of the run animation
            if (playerRun)
            {
                // Starting to run cancels an attack, both in the Animator and in the flag.
                if (!anim.GetBool("Run"))
                {
                    anim.SetBool("Run", true);
                    anim.SetBool("Attack", false);
                    playerAttack = false;
                }
            }
            else
            {
                if (anim.GetBool("Run"))
                {
                    anim.SetBool("Run", false);
                }
            }

            //Operation of attack, and the backstab
            if (playerAttack)
            {
                // The first frame of an attack only sets Attack, shows the trail and plays the
                // current clip. The slash is picked on later frames, once the Animator is in
                // Attack with no Slash bool set.
                if (!anim.GetBool("Attack"))
                {
                    anim.SetBool("Attack", true);
                    tr.enabled = true;
                    if (pl.GetComponent<HealthScript>().health > 0)
                    {
                        AudioSource.PlayClipAtPoint(slashuse, pl.transform.position);
                    }
                }
                else
                {
                    if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack") && !anim.GetBool("Slash1") && !anim.GetBool("Slash2") && !anim.GetBool("Slash3") && !anim.GetBool("Slash4"))
                    {
                        if (playerBackStab)
                        {
                            anim.SetBool("Backstab", true);
                            anim.SetBool("Slash1", false);
                            anim.SetBool("Slash2", false);
                            anim.SetBool("Slash3", false);
                            anim.SetBool("Slash4", false);
                        }
                        //Randomize Slashes
                        else
                        {
                            // The range splits into four equal bands, one per slash. Example: roll
                            // -7 hits band one, so randCounter1 goes 0 to 1 and Slash1 plays.
                            // Another band-one roll makes it 2, which resets it, bumps
                            // randCounter2 and plays Slash2 instead, so a band hit twice in a row
                            // moves on to the next slash. Each non-rollover branch zeroes the
                            // other counters.
                            float randomASlash = UnityEngine.Random.Range(-10f, 10f);

                            if (randomASlash < -5)
                            {
                                randCounter1++;
                                if (randCounter1 == 2)
                                {
                                    randCounter1 = 0;
                                    randCounter2++;
                                    slashuse = slash2;
                                    anim.SetBool("Slash1", false);
                                    anim.SetBool("Slash2", true);
                                    anim.SetBool("Slash3", false);
                                    anim.SetBool("Slash4", false);
                                }
                                else
                                {
                                    randCounter2 = 0;
                                    randCounter3 = 0;
                                    randCounter4 = 0;
                                    slashuse = slash1;
                                    anim.SetBool("Slash1", true);
                                    anim.SetBool("Slash2", false);
                                    anim.SetBool("Slash3", false);
                                    anim.SetBool("Slash4", false);
                                }
                            }
                            else if (randomASlash < 0)
                            {
                                randCounter2++;
                                if (randCounter2 == 2)
                                {
                                    randCounter2 = 0;
                                    randCounter3++;
                                    slashuse = slash3;
                                    anim.SetBool("Slash1", false);
                                    anim.SetBool("Slash2", false);
                                    anim.SetBool("Slash3", true);
                                    anim.SetBool("Slash4", false);
                                }
                                else
                                {
                                    randCounter1 = 0;
                                    randCounter3 = 0;
                                    randCounter4 = 0;
                                    slashuse = slash2;
                                    anim.SetBool("Slash1", false);
                                    anim.SetBool("Slash2", true);
                                    anim.SetBool("Slash3", false);
                                    anim.SetBool("Slash4", false);
                                }
                            }
                            else if (randomASlash < 5)
                            {
                                randCounter3++;
                                if (randCounter3 == 2)
                                {
                                    randCounter3 = 0;
                                    randCounter4++;
                                    slashuse = slash4;
                                    anim.SetBool("Slash1", false);
                                    anim.SetBool("Slash2", false);
                                    anim.SetBool("Slash3", false);
                                    anim.SetBool("Slash4", true);
                                }
                                else
                                {
                                    randCounter1 = 0;
                                    randCounter2 = 0;
                                    randCounter4 = 0;
                                    slashuse = slash3;
                                    anim.SetBool("Slash1", false);
                                    anim.SetBool("Slash2", false);
                                    anim.SetBool("Slash3", true);
                                    anim.SetBool("Slash4", false);
                                }
                            }
                            else
                            {
                                randCounter4++;
                                if (randCounter4 == 2)
                                {
                                    randCounter4 = 0;
                                    randCounter1++;
                                    slashuse = slash1;
                                    anim.SetBool("Slash1", true);
                                    anim.SetBool("Slash2", false);
                                    anim.SetBool("Slash3", false);
                                    anim.SetBool("Slash4", false);
                                }
                                else
                                {
                                    randCounter1 = 0;
                                    randCounter2 = 0;
                                    randCounter3 = 0;
                                    slashuse = slash4;
                                    anim.SetBool("Slash1", false);
                                    anim.SetBool("Slash2", false);
                                    anim.SetBool("Slash3", false);
                                    anim.SetBool("Slash4", true);
                                }
                            }
                        }
                    }
                    // Reaching AttackEnd clears every attack and slash bool, and holding the left
                    // mouse button chains straight into a new attack.
                    if (anim.GetCurrentAnimatorStateInfo(0).IsName("AttackEnd"))
                    {
                        playerReverse = false;
                        anim.SetBool("ReverseEnd", false);
                        anim.SetBool("Attack", false);
                        anim.SetBool("Slash1", false);
                        anim.SetBool("Slash2", false);
                        anim.SetBool("Slash3", false);
                        anim.SetBool("Slash4", false);

                        //Player is able to attack again
                        if (Input.GetMouseButton(0))
                        {
                            playerAttack = true;
                        }
                        else
                        {
                            playerAttack = false;
                        }
                    }
                }
            }
            else
            {
                // Letting go of the attack also clears Backstab, which the AttackEnd path above
                // leaves set.
                if (anim.GetBool("Attack"))
                {
                    anim.SetBool("Attack", false);
                    anim.SetBool("Slash1", false);
                    anim.SetBool("Slash2", false);
                    anim.SetBool("Slash3", false);
                    anim.SetBool("Slash4", false);
                    anim.SetBool("Backstab", false);
                }
            }

            //Operation of transitions to Idle from BlockEnd and BlockBreak and the Hold animation
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("BlockEnd") || anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                playerBlockPerfect = false;
                playerBlockSuccess = false;
                anim.SetBool("BlockPerfect", false);
                anim.SetBool("BlockSuccess", false);

                playerBlockBreak = false;
                playerBlockShake = false;
                anim.SetBool("BlockBreak", false);
                anim.SetBool("BlockShake", false);
            }

            //Operation of transition when player was blocking hold and the enemy breaks, make the player blocking not hold shield
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("BlockBreak") && playerBlockRelease)
            {
                playerBlockRelease = false;
                anim.SetBool("BlockRelease", false);
            }

            //Condition of shield blocking
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle") || anim.GetCurrentAnimatorStateInfo(0).IsName("BlockHold") || anim.GetCurrentAnimatorStateInfo(0).IsName("BlockEnd"))
            {
                if (Input.GetButton("Fire1"))
                {
                    playerBlock = true;
                }
                else
                {
                    playerBlock = false;
                    playerBlockRelease = true;
                    anim.SetBool("BlockRelease", true);
                }
            }

            //Operation of blocking
            if (playerBlock)
            {
                tr.enabled = false;
                // When the controller's isMaxHoldTime reports true, a held block turns into the
                // shaking state.
                if (pcc.isMaxHoldTime())
                {
                    playerBlockShake = true;
                }
                if (!anim.GetBool("Block"))
                {
                    anim.SetBool("Block", true);
                    anim.SetBool("Run", false);
                    anim.SetBool("Attack", false);
                }
                //Operation of Perfect Block
                if (playerBlockPerfect)
                {
                    anim.SetBool("BlockPerfect", true);
                    anim.SetBool("BlockSuccess", false);
                }
                //Operation of Block succes
                else if (playerBlockSuccess)
                {
                    anim.SetBool("BlockPerfect", false);
                    anim.SetBool("BlockSuccess", true);
                }
            }
            else
            {
                if (anim.GetBool("Block"))
                {
                    anim.SetBool("Block", false);
                    playerBlockRelease = true;
                    anim.SetBool("BlockRelease", true);
                }
            }
            // The controller sees a block only while it is held and release is set.
            if (playerBlock && playerBlockRelease)
            {
                pl.GetComponent<FirstPersonController>().CharBlock = true;
            }
            else
            {
                pl.GetComponent<FirstPersonController>().CharBlock = false;
            }

            //Operation of SHIELD!
            if (playerBlockShake)
            {
                if (Input.GetButton("Fire1"))
                {
                    playerBlock = true;
                }
                else
                {
                    playerBlock = false;
                }
                if (!anim.GetBool("BlockShake"))
                {
                    anim.SetBool("BlockShake", true);
                }
            }
            else
            {
                anim.SetBool("BlockShake", false);
            }

            //When Block breaks!
            if (playerBlockBreak)
            {
                if (!anim.GetBool("BlockBreak"))
                {
                    anim.SetBool("BlockBreak", true);
                }
            }
            else
            {
                anim.SetBool("BlockBreak", false);
            }
        }
        else
        {
            if (playerShoot && !anim.GetBool("ThrowShurinken"))
            {
                anim.SetBool("ThrowShurinken", true);
                playerShot = false;
            }
            // Throw lasts several frames, and playerShot keeps Shoot to one call per throw.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Throw") && !playerShot)
            {
                GetComponentInParent<FirstPersonShooting>().Shoot();
                playerShot = true;

            }
            // playerShoot is cleared here too, so another throw needs the flag set again from
            // outside.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("EndThrow"))
            {
                anim.SetBool("ThrowShurinken", false);
                if (playerShoot)
                {
                    playerShot = false;
                    playerShoot = false;
                }
            }
        }
    }

    /// <summary>
    /// Acts only while the layer is in a transition. The earlier the call, the slower the reverse:
    /// under 0.1 gives -0.4, under 0.2 gives -0.45, and later gives -0.5. Update applies it every
    /// frame while playerReverse is true.
    /// </summary>
    public void playReverse()
    {
        if (anim.GetAnimatorTransitionInfo(0).normalizedTime != 0)
        {
            playerReverse = true;
            if (anim.GetAnimatorTransitionInfo(0).normalizedTime < 0.1)
            {
                reverseSpeed = (-0.4f);
            }
            else if (anim.GetAnimatorTransitionInfo(0).normalizedTime < 0.2)
            {
                reverseSpeed = (-0.45f);
            }
            else
            {
                reverseSpeed = (-0.5f);
            }
        }
    }
    /// <summary>
    /// speed is used at the slow point of slashes for time seconds. After that, Update resets
    /// slowSpeed to 0 and anim.speed to 1.
    /// </summary>
    public void playSpeed(float speed, float time)//change the slow speed of animations
    {
        slowSpeed = speed;
        SlowTimer = time;
    }
    //Reset all the animations
    private void resetAnimation()
    {
        if (this.name != "NinjaLH")
        {
            anim.SetBool("Run", false);
            anim.SetBool("Slash1", false);
            anim.SetBool("Slash2", false);
            anim.SetBool("Slash3", false);
            anim.SetBool("Slash4", false);
            anim.SetBool("Block", false);
            anim.SetBool("BlockSuccess", false);
            anim.SetBool("Attack", false);
            anim.SetBool("Backstab", false);
            anim.SetBool("ReverseEnd", false);
            anim.SetBool("BlockPerfect", false);

            playerRun = false;
            playerAttack = false;
            playerBlock = false;
            playerBackStab = false;
            playerReverse = false;
            playerBlockSuccess = false;
            playerBlockPerfect = false;
            playerBlockBreak = false;
            playerBlockShake = false;
        }
        else
        {
            anim.SetBool("ThrowShurinken", false);
            playerShoot = false;
        }
    }
    /// <summary>
    /// Only the object named NinjaRH hides or shows its sword and resets. Any other object changes
    /// just tutorialMode.
    /// </summary>
    public void OnOffTutorial(bool bol)
    {
        tutorialMode = bol;
        if (tutorialMode)
        {
            if (this.name == "NinjaRH")
            {
                sword_prefab.SetActive(false);
                resetAnimation();
            }
        }
        else
        {
            if (this.name == "NinjaRH")
            {
                sword_prefab.SetActive(true);
                resetAnimation();
            }
        }
    }
}
