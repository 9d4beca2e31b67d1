/*
 * Spreads an alert across a group of enemies. Once any member's DetectionScript reports alerted,
 * every remaining member gets HomeOnToPlayer in the same frame. The hunt then stays on without
 * repeating the broadcast until no member is alerted. After that the group is watched again, and a
 * new alert sends a new broadcast.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomEnemyEvent : MonoBehaviour {

    public List<GameObject> enemiesGroup;

    /// <summary>
    /// theHuntIsOn marks an active hunt. AlertEveryone requests the broadcast and is cleared as
    /// soon as the broadcast is sent.
    /// </summary>
    bool theHuntIsOn, AlertEveryone;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

        if (theHuntIsOn == false)
        {
            foreach (GameObject obj in enemiesGroup)
            {
                // Destroyed members are skipped, not removed, so the list can keep dead entries.
                if (obj)
                {
                    DetectionScript script = obj.GetComponent<DetectionScript>();

                    if (script)
                    {
                        if (script.alerted)
                        {
                            theHuntIsOn = true;
                            AlertEveryone = true;
                            break;
                        }
                    }
                }
            }
        }

        if (theHuntIsOn)
        {
            if (AlertEveryone)
            {
                AlertEveryone = false;

                foreach (GameObject obj in enemiesGroup)
                {
                    if(obj){
                        DetectionScript script = obj.GetComponent<DetectionScript>();
                        script.HomeOnToPlayer();
                    }
                }
            }
            else{

                // After the broadcast, one alerted member is enough to keep the hunt on.
                bool EnemiesRemainAlerted = false;
                foreach (GameObject obj in enemiesGroup)
                {
                    if (obj)
                    {
                        DetectionScript script = obj.GetComponent<DetectionScript>();

                        if (script)
                        {
                            if (script.alerted)
                            {
                                EnemiesRemainAlerted = true;
                                break;
                            }
                        }
                    }
                }

                if (EnemiesRemainAlerted == false)
                {
                    theHuntIsOn = false;
                }
            }
        }
    }
}
