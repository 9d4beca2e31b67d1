/*
 * Returns its object to a start point or a checkpoint. Start records the spawn position and
 * facing; Respawn uses them when ID is 0, and otherwise moves to the matching SavePoint.
 */
using UnityEngine;

public class RespawnScript : MonoBehaviour {
	
	//respawnscript for the player to respawn
	
	
	Vector3 startpos;
	Vector3 forward;
	
	public int ID; // used to change checkpoint
	public bool spawnatCP;
	
	HealthScript HS;
	
	
	// Use this for initialization
	void Start () {
		startpos = transform.position;
		HS = GetComponent<HealthScript>();
		forward = gameObject.transform.forward;
	}
	
	void SpawnAtCheckPoint()
	{
		// Scans every object tagged SavePoint; on a match the object is placed at spawnPointSpot
		// and turned toward spawnPointLookAtDirection. With no match nothing changes, and with
		// several the last one found wins.
		GameObject[] savePoints = GameObject.FindGameObjectsWithTag("SavePoint");
		
		foreach(GameObject obj in savePoints)
		{
			SavePointScript SpS = obj.GetComponent<SavePointScript>();
			
			if(SpS.ID == ID)
			{
				transform.position = SpS.spawnPointSpot.transform.position;
				transform.forward = Vector3.Normalize(SpS.spawnPointLookAtDirection.transform.position - SpS.spawnPointSpot.transform.position);
			}
		}
	}
	
	public void SpawnAtCheckPoint(int ForceID)
	{
		GameObject[] savePoints = GameObject.FindGameObjectsWithTag("SavePoint");
		
		foreach(GameObject obj in savePoints)
		{
			SavePointScript SpS = obj.GetComponent<SavePointScript>();
			
			if(SpS.ID == ForceID)
			{
				transform.position = SpS.spawnPointSpot.transform.position;
				transform.forward = Vector3.Normalize(SpS.spawnPointLookAtDirection.transform.position - SpS.spawnPointSpot.transform.position);
			}
		}
	}
	
	
	public void Respawn()
	{
		
		if(ID == 0)
		{
			transform.position = startpos;
			transform.forward = forward;
		}
	
		else
		{
			SpawnAtCheckPoint();
			spawnatCP = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
