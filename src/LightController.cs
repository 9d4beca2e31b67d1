/*
 * Holds the scene's lights grouped by room, with the list index as the room number, and switches
 * every one of them off at start.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightController : MonoBehaviour {

	[System.Serializable]
	public class ListOfLight{
		public List<Light> listLight;
	}
	public List< ListOfLight > LightsRoom;

	void Start () {
		foreach (ListOfLight lighting in LightsRoom)
		{
			foreach (Light light in lighting.listLight)
			{
				light.enabled = false;
			}
		}
	}
}
