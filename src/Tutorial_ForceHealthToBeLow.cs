/*
 * Deals 99 damage to the HealthScript on this object or a parent, once, on the first frame.
 */
using UnityEngine;

public class Tutorial_ForceHealthToBeLow : MonoBehaviour {

	/// <summary>
	/// Cleared after the first damage call, so later frames skip it.
	/// </summary>
	private bool activateOnce = true;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (activateOnce == true)
		{
			GetComponentInParent<HealthScript>().HealthDec(99);
			activateOnce = false;
		}
	
	}
}
