/*
 * Hurts the player while the player stays inside this enemy's trigger during the "Attack"
 * animation state. If the player is blocking, the enemy's EnemyAnimation plays its reverse
 * instead. Otherwise the player's HealthScript loses damage, and screen indicators show which side
 * the hit came from.
 */
using UnityEngine;

public class SwordmanHit : MonoBehaviour {

    Animator anim;
    PlayerAnimation playerAnim;
    public int damage = 1;
    // Use this for initialization
    void Start()
    {
        GameParameters parames = GameObject.Find("GameMode").GetComponent<GameParameters>();

        // Only objects tagged EnemySwordman take their damage from GameParameters; others keep the
        // inspector value.
        if (tag == "EnemySwordman")
        {
            damage = (int)parames.SwordmanDamage;
        }

        anim = GetComponent<Animator>();
        playerAnim = GameObject.Find("NinjaRH").GetComponent<PlayerAnimation>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider col)
    {
        // While the reverse is playing, no damage or further reverse is processed.
        if (GetComponentInChildren<EnemyAnimation>().enemyReverse)
        {
            return;
        }

        // OnTriggerStay runs every physics step, so damage repeats on each step the player stays
        // in range during the attack state.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack") && col.gameObject.tag == "Player")
        {
            if (playerAnim.playerBlock == true)
            {
                if (GetComponentInChildren<EnemyAnimation>().enemyReverse == false)
                {
                    GetComponentInChildren<EnemyAnimation>().playReverse();
                }

            }
            else
            {
                HealthScript healthScr = col.gameObject.GetComponent<HealthScript>();

                if (healthScr != null)
                {
                    healthScr.HealthDec(damage);
                }

                // This is the attacker's position in the player's local space. x above 0 (to the
                // right) lights Right, otherwise Left, and z above 0 (in front) lights Top,
                // otherwise Bottom, so every hit shows two indicators.
                Vector3 indicatorDir = col.gameObject.transform.InverseTransformPoint(this.transform.position);

                if (indicatorDir.x > 0)
                { GameObject.Find("Right Indicator").GetComponent<IndicatorLogic>().ShowIndicator(); }
                else
                { GameObject.Find("Left Indicator").GetComponent<IndicatorLogic>().ShowIndicator(); }
                if (indicatorDir.z > 0)
                { GameObject.Find("Top Indicator").GetComponent<IndicatorLogic>().ShowIndicator(); }
                else
                { GameObject.Find("Bottom Indicator").GetComponent<IndicatorLogic>().ShowIndicator(); }
            }
        }
    }
}
