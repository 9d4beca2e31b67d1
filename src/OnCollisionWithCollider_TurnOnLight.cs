/*
 * When the player enters this trigger, sets every room's lights on or off to match roomNumber, so
 * only the rooms marked true stay lit.
 */
using UnityEngine;

public class OnCollisionWithCollider_TurnOnLight : MonoBehaviour {
	
	[SerializeField]
	private GameObject LightController;
	
	[Header("Room number of the light to be turned on")]
	[Header("Element 0 = Room 0")]
	public bool[] roomNumber = new bool[20]; 
	LightController script;

	// Use this for initialization
	void Start () {
		script = LightController.GetComponent<LightController>();
	}
	void OnTriggerEnter(Collider col)
	{		
		if (col.gameObject.tag == "Player")
		{
			//recheck all
			for (int i = 0; i!= roomNumber.Length;i++)
			{
				// LightsRoom must hold at least roomNumber.Length rooms, which is 20 by default.
				foreach(Light light in script.LightsRoom[i].listLight)
				{
					light.enabled = roomNumber[i];
				}
			}
		}
	}

}
