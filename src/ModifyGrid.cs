using UnityEngine;
using System.Collections.Generic;

public class ModifyGrid : MonoBehaviour 
{
	//Use This, to set which grid to terrain to touch
	public Grid gridToTouch;
	//If True, on GameObject Destroy would also return our claimed space back into the grid system
	public bool updateGridOnDeath;
	public List<Vector3> positions = new List<Vector3>();
	// Use this for initialization
	void Start () 
	{
	
	}
	// Update is called once per frame
	void Update () 
	{
	}
	public void TurnOnCollision()
	{
		foreach(Vector3 pos in positions)
		{
			int [] tiles = gridToTouch.GetGridPosition(pos);
			gridToTouch.GridInfo[tiles[0],tiles[1]] = 1;
		}
	}
	public void TurnOffCollision()
	{
		foreach(Vector3 pos in positions)
		{
			int [] tiles = gridToTouch.GetGridPosition(pos);
			gridToTouch.GridInfo[tiles[0],tiles[1]] = 0;
		}
	}
	
	void OnDestroy()
	{
		if (updateGridOnDeath)
			TurnOffCollision();
	}
}
