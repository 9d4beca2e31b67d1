/*
 * A checkpoint, tagged SavePoint. The player entering it makes it the checkpoint of the player's
 * RespawnScript: the next respawn puts the player at spawnPointSpot, looking at
 * spawnPointLookAtDirection.
 */
using UnityEngine;

public class SavePointScript : MonoBehaviour {

	public int ID;
	public GameObject spawnPointSpot;
	public GameObject spawnPointLookAtDirection;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			col.gameObject.GetComponent<RespawnScript>().ID = ID;
		}
	}
}
