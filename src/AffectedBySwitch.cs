/*
 * Routes a switch activation to the component matching this object's tag: moving platforms and
 * doors are activated, and traps release their lockdown; any other tag does nothing.
 */
using UnityEngine;

public class AffectedBySwitch : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void activate()
	{
		if (this.tag == "MovingPlatform")
		{
			MovingPlatform mp = this.GetComponent<MovingPlatform>();
			mp.Activated();
		}
		else if (this.tag == "Door")
		{
			DoorScript ds = this.GetComponent<DoorScript>();
			ds.Activated();
		}
        else if (this.tag == "Trap")
        {
            TrapScript ds = this.GetComponent<TrapScript>();
            ds.ReleaseLockdown();
        }
	}
}
