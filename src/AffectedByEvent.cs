/*
 * Passes an activation to a sibling component chosen by this object's tag: MovingPlatform and Door
 * get Activated, and Civilian gets AllowedToSave. EventHandler calls Activate on each affected
 * object.
 */
using UnityEngine;

public class AffectedByEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	  
	}

    public void Activate(){

        if (this.tag == "MovingPlatform"){

            MovingPlatform platform_scr = GetComponent<MovingPlatform>();
            platform_scr.Activated();
        }
        else if (this.tag == "Door")
        {
            DoorScript door_scr = GetComponent<DoorScript>();
            door_scr.Activated();
        }
        else if (this.tag == "Civilian")
        {
            CivilianScript civ_scr = GetComponent<CivilianScript>();
            civ_scr.AllowedToSave();
        }
        else
        {
            // Any other tag logs an error and pauses the editor through Debug.Break, so a
            // mis-tagged object stops play.
            Debug.LogError(this.tag + " : Unknown Tag Detected!");
            Debug.Break();
        }
    }
}
