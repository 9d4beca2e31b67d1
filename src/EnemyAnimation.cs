/*
 * Turns public flags, set by other scripts, into Animator parameters each frame, and reports which
 * animation states are playing. Update does nothing while every action flag is false. Otherwise it
 * handles swordsman swing reversal, strafing, running, aiming, attacking, hits, stuns and looking,
 * in that order, so later steps see flags that earlier steps changed. Some flags are cleared here
 * when their animation finishes, so callers can set a flag and then poll the Check methods. Child
 * rigidbodies stay kinematic while the animator drives them, and spawning a ragdoll points the
 * force helpers at the ragdoll's bodies.
 */
using UnityEngine;
using System;

public class EnemyAnimation : MonoBehaviour
{
    public GameObject enemy_prefab;

    //--------
    // animation

    protected Animator anim;

    public bool enemyRun = false;
    public bool enemyStrafeTrigger = false;
    public bool enemyStrafeRight = false;
    public bool enemyStrafeLeft = false;
    public bool enemyAim = false;
    public bool enemyAttack = false;
    public bool enemyHit = false;
    public bool enemyStun = false;
    public bool enemyDead = false;
    public bool enemyReverse = false;
    public bool enemyLook = false;
    private bool enemyLook1 = false;
    public float enemyLookTimer;

    public bool enemyAttackPlaying = false;

    /// <summary>
    /// Filled in Start from this object's children; spawnRagDoll replaces it with the ragdoll's
    /// bodies, so both rigidbody helpers then act on the ragdoll.
    /// </summary>
    Rigidbody[] childRigidBodies;

    public AudioClip DeadSound;

    public GameObject ragdoll_Prefab;
    private float SlowTimer = 0f;

    // Use this for initialization
    void Start ()
    {
        // Limbs start kinematic so the Animator, not physics, moves them until something turns
        // physics back on.
        childRigidBodies = GetComponentsInChildren<Rigidbody>();
        SetChildRigidBodiesKinimatic(true);

        anim = GetComponent<Animator>();
        // Falls back to this object when no prefab was assigned in the inspector.
        if (enemy_prefab == null)
        {
            enemy_prefab = gameObject;
        }

        anim.SetBool("Run", false);
        anim.SetBool("Attack", false);
        anim.SetBool("Aim", false);
        anim.SetBool("Hit", false);
        anim.SetBool("Stun", false);
        enemyRun = false;
        enemyAttack = false;
        enemyAim = false;
        enemyHit = false;
        enemyStun = false;
        enemyDead = false;
        enemyLook = false;
        enemyLook1 = false;
        enemyReverse = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Skips the frame if the object has no Animator component.
        if (!anim)
        {
            return;
        }

        // A speed set by playSpeed lasts for its time, then the normal speed comes back.
        if (SlowTimer > 0)
        {
            SlowTimer -= Time.deltaTime;
            if (SlowTimer <= 0)
            {
                SlowTimer = 0;
                anim.speed = 1;
            }
        }

        // pass when idle status
        if (checkIdleAnim())
        {
            return;
        }

        if (gameObject.tag == "EnemySwordman")
        {
            // A swing played backwards by playReverse runs its state's time below zero; this
            // resets forward speed and jumps straight to AttackEnd.
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0)
            {
                enemyReverse = false;
                anim.speed = 1;
                anim.SetBool("ReverseEnd", true);
                anim.Play("AttackEnd");
            }
        }


        // attack
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("AttackEnd"))
        {
            enemyAttackPlaying = false;
        }
        else
        {
            enemyAttackPlaying = true;
        }

        if (enemyReverse)
        {
            // Reverse playback starts at a tenth of normal speed and speeds up to 0.3 once the
            // transition is at least halfway through.
            if (anim.GetAnimatorTransitionInfo(0).normalizedTime < 0.5)
            {
                anim.speed = -0.1f;
            }
            else
            {
                anim.speed = -0.3f;
            }
            
        }

        // On StrafeEnd both directions are cleared; StrafeTrigger stays set only while
        // enemyStrafeTrigger still asks for another strafe.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("StrafeEnd"))
        {
            anim.SetBool("StrafeTrigger", false);
            anim.SetBool("StrafeRight", false);
            anim.SetBool("StrafeLeft", false);
            if (enemyStrafeTrigger)
            {
                anim.SetBool("StrafeTrigger", true);
            }
        }

        if (enemyStrafeRight)
        {
            anim.SetBool("Run", false);
            anim.SetBool("StrafeRight", true);
            anim.SetBool("StrafeLeft", false);
            // Enemies tagged Enemy end the frame here while strafing, so run, aim, attack, hit,
            // stun and look are left unchanged.
            if (gameObject.tag == "Enemy")
            {
                return;
            }
        }
        else if (enemyStrafeLeft)
        {
            anim.SetBool("Run", false);
            anim.SetBool("StrafeRight", false);
            anim.SetBool("StrafeLeft", true);
            if (gameObject.tag == "Enemy")
            {
                return;
            }
        }
        else
        {
            anim.SetBool("StrafeRight", false);
            anim.SetBool("StrafeLeft", false);
        }

        if (enemyRun)
        {
            // Starting a run cancels attack and aim, clearing both the Animator bools and the
            // flags so the blocks below keep them off.
            if (!anim.GetBool("Run"))
            {
                anim.SetBool("Run", true);
                anim.SetBool("Attack", false);
                anim.SetBool("Aim", false);
                enemyAttack = false;
                enemyAim = false;
            }
        }
        else
        {
            if (anim.GetBool("Run"))
            {
                anim.SetBool("Run", false);
            }
        }

        if (enemyAim)
        {
            if (!anim.GetBool("Aim"))
            {
                anim.SetBool("Aim", true);
            }
        }
        else
        {
            if (anim.GetBool("Aim"))
            {
                anim.SetBool("Aim", false);
            }
        }

        if (enemyAttack)
        {
            if (!anim.GetBool("Attack"))
            {
                anim.SetBool("Attack", true);

                if (gameObject.tag == "EnemySwordman")
                {
                    // Range with ints excludes the upper bound, giving 0 to 9: for example 3 picks
                    // Slash1 and 7 picks Slash2, an even split, and Slash3 is set false on both
                    // paths.
                    int attackSlash = UnityEngine.Random.Range(0, 10);
                    if (attackSlash < 5)
                    {
                        anim.SetBool("Slash1", true);
                        anim.SetBool("Slash2", false);
                        anim.SetBool("Slash3", false);
                    }
                    else if (attackSlash < 10)
                    {
                        anim.SetBool("Slash1", false);
                        anim.SetBool("Slash2", true);
                        anim.SetBool("Slash3", false);
                    }

                }
            }
        }
        else
        {
            if (anim.GetBool("Attack"))
            {
                anim.SetBool("Attack", false);
            }
            // This check uses the object's name, not its tag, so only an object named
            // Prefab_Swordman gets its slash bools cleared.
            if (name == "Prefab_Swordman")
            {
                anim.SetBool("Slash1", false);
                anim.SetBool("Slash2", false);
                anim.SetBool("Slash3", false);
            }
        }
        // Reaching AttackEnd ends the attack, so a caller must set enemyAttack again to start
        // another swing.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("AttackEnd"))
        {
            enemyAttack = false;
            enemyReverse = false;
            if (name == "Prefab_Swordman")
            {
                anim.SetBool("ReverseEnd", false);
            }
            anim.SetBool("Attack", false);
        }

        if (enemyHit)
        {
            if (!anim.GetBool("Hit"))
            {
                anim.SetBool("Hit", true);
            }
            else
            {
                // A hit clears itself once its state is past 98 percent of its clip, which lets
                // CheckHitFinish return false.
                if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.98)
                {
                    enemyHit = false;
                    anim.SetBool("Hit", false);
                }
            }
        }
        else
        {
            if (anim.GetBool("Hit"))
            {
                anim.SetBool("Hit", false);
            }
        }

        // While stunned, Hit is forced on every frame and a hit state is chosen from the current
        // state: Run or Run1 plays hit 1, Idle plays hit, and Idle 0 or Idle 1 plays hit 4.
        if (enemyStun)
        {
            if (enemyHit)
            {
                // The stun is cleared once the playing state passes 99 percent, but the lines
                // below set enemyHit and Hit again in the same frame, so the hit block later
                // clears them.
                if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99)
                {
                    enemyStun = false;
                    enemyHit = false;
                    anim.SetBool("Hit", false);
                }
            }
            enemyHit = true;
            anim.SetBool("Hit", true);
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Run") | anim.GetCurrentAnimatorStateInfo(0).IsName("Run1"))
            {
                anim.Play("hit 1");
            }
            else if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                anim.Play("hit");
            }
            else if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle 0") | anim.GetCurrentAnimatorStateInfo(0).IsName("Idle 1"))
            {
                anim.Play("hit 4");
            }
        }

        if (enemyLook)
        {
            anim.SetBool("Look", true);
            // The look timer only counts down while Look1End is playing; when it reaches zero,
            // Look1 is turned on.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Look1End"))
            {
                enemyLookTimer -= Time.deltaTime;
                if (enemyLookTimer <= 0)
                {
                    enemyLook1 = true;
                    anim.SetBool("Look1", true);
                }
            }
        }
        else
        {
            anim.SetBool("Look", false);
            anim.SetBool("Look1", false);
        }

        // Pressing B sets the hit flag, which triggers a hit reaction.
        if (Input.GetKeyDown(KeyCode.B))
        {
            enemyHit = true;
        }
    }

    public void SetChildRigidBodiesKinimatic(bool isKinematic)
    {
        // Does nothing if Start has not yet collected the bodies.
        if (childRigidBodies != null)
        {
            foreach (Rigidbody childRigidBody in childRigidBodies)
            {
                childRigidBody.isKinematic = isKinematic;
            }
        }
    }

    public void AddChildRigidBodiesForce(Vector3 force)
    {
        if (childRigidBodies != null)
        {
            foreach (Rigidbody childRigidBody in childRigidBodies)
            {
                childRigidBody.AddForce(force);
            }
        }
    }

    public void spawnRagDoll()
    {
        // The ragdoll takes the enemy's current position and rotation, so it appears where the
        // animated body stood.
        GameObject newRagdoll = Instantiate(ragdoll_Prefab, transform.position, transform.rotation) as GameObject;

        childRigidBodies = newRagdoll.GetComponentsInChildren<Rigidbody>();
        Camera CameraInScene = Camera.main;
        // Each ragdoll body gets a push of 500 along the main camera's forward axis, so the body
        // flies away from the viewer.
        AddChildRigidBodiesForce(CameraInScene.transform.forward * 500);
    }

    /// <summary>
    /// Update turns this flag into negative Animator speed, which plays the current swing
    /// backwards.
    /// </summary>
    public void playReverse()
    {
        enemyReverse = true;
    }
    public void playSpeed(float speed, float time)
    {
        anim.speed = speed;
        SlowTimer = time;
    }
    public bool CheckAttackAnimation()
    {
        return enemyAttackPlaying;
    }

    public bool CheckAim()
    {

            // Only the TakeAim state counts, so this returns false during any transition into it.
            return anim.GetCurrentAnimatorStateInfo(0).IsName("TakeAim");
    }

    public bool CheckStrafe()
    {
        // Uses the non-short-circuit or, so both state names are checked and either one returns
        // true.
        return anim.GetCurrentAnimatorStateInfo(0).IsName("StrafeRight") | anim.GetCurrentAnimatorStateInfo(0).IsName("StrafeLeft");
    }

    public void SetHit(bool bolHit)
    {
        enemyHit = bolHit;
    }

    /// <summary>
    /// Returns the raw hit flag, which stays true until the hit block or the stun block clears it.
    /// </summary>
    public bool CheckHitFinish()
    {
        return enemyHit;
    }
    
    private bool checkIdleAnim()
    {
        if (!enemyRun &&
            !enemyStrafeRight &&
            !enemyStrafeLeft &&
            !enemyAim &&
            !enemyAttack &&
            !enemyHit &&
            !enemyStun &&
            !enemyDead)
        {
            // Idle is set every idle frame but cleared only here, when some action flag turns on.
            anim.SetBool("Idle", true);
            return true;
        }
        else
        {
            if(anim.GetBool("Idle"))
            {
                anim.SetBool("Idle", false);
                // Leaving idle restarts the Idle state from its start before the other Animator
                // bools take over.
                anim.Play("Idle");
            }
            return false;
        }
    }
}
