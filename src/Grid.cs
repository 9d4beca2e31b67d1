using UnityEngine;

public class Grid : MonoBehaviour 
{
	public GameObject toclone;
	public int[,] GridInfo;
	public Vector3 GridBeginPos;
	public float Grid_X_size = 1;
	public float Grid_Y_size = 1;
	public int[,] influenceMap;
	public int Grid_X = 10;
	public int Grid_Y = 10;
	
	// Use this for initialization
	void Start () 
	{
		GridInfo = new int[Grid_X,Grid_Y];
		
	 	toclone.transform.localScale = new Vector3(Grid_X_size,1,Grid_Y_size);
		GridBeginPos = transform.position;
		UpdateAllObjectsCollisions();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public int[] GetGridPosition(Vector3 pos)
	{
		int[] gridpos = new int[2]; 
		
		pos -= GridBeginPos;
		pos.x += 0.5f; //cell pivots at the middle, to get exact cell you need to adjust by half
		pos.z += 0.5f;
		gridpos[0] = (int)(pos.x / Grid_X_size);
		gridpos[1] = (int)(pos.z / Grid_Y_size);
		return gridpos;
	}
	
	//Gets the actual (x,y,z) in world
	public Vector3 GetVecPosition(int r, int c, float ypos)
	{
		return GridBeginPos + new Vector3(
				(float)(r * Grid_X_size ),
				ypos ,
				(float)(c * Grid_Y_size)	);
	}
	
	//Updates the Grid Given the Position of the object in the grid
	public void UpdateGridCollisionMap(Vector3 pos)
	{
		pos -= GridBeginPos;
		pos.x += 0.5f; //the same cell as GetGridPosition gives
		pos.z += 0.5f;
		int xindex = (int)(pos.x / Grid_X_size);
		int zindex = (int)(pos.z / Grid_Y_size);
		
		//check for out of range.
		if (xindex < 0 || zindex < 0 || xindex >= Grid_X || zindex >= Grid_Y)
		{
			Debug.Log ("X : " + xindex + " Y: " + zindex);
			Debug.Log ("Error! Position Given is Out of Range!");
			return;
		}		
		GridInfo[xindex, zindex] = 1;
	}
	
	public bool isWall(int r, int c)
	{
		if (r < 0)
			Debug.Log ("r smaller den 0");
		if (c < 0)
			Debug.Log ("c smaller den 0");
		if (r >= Grid_X || c >= Grid_Y || r < 0 || c < 0)
		{
			return false;
		}
		if (GridInfo[r,c] == 1)
		{
			return true;
		}
		return false;
	}
	
	public bool isWall(Vector3 pos)
	{
		int [] mapPos = GetGridPosition(pos);
		if (mapPos[0] >= Grid_X || mapPos[1] >= Grid_Y || mapPos[0] < 0 || mapPos[1] < 0)
		{
			return true;
		}
		if (GridInfo[mapPos[0], mapPos[1]] == 1)
		{
			return true;
		}
		return false;
	}
	
	
	private void UpdateAllObjectsCollisions()
	{
		//Update the Terrain Size to be the same as the Grid Size
	 	toclone.transform.localScale = new Vector3(Grid_X_size,1,Grid_Y_size);
		
		for (int r = 0; r < Grid_X; ++r)
		{
			for (int c = 0; c < Grid_Y; ++c)
			{
				
				GameObject toAdd = (GameObject)Instantiate (toclone, GridBeginPos + 
					new Vector3(
					(float)(r * Grid_X_size ),
					0 ,
					(float)(c * Grid_Y_size)	)
					, Quaternion.identity);
				
				DetectCollisionObject item = toAdd.GetComponent<DetectCollisionObject>();
				if (item)
				{
					item.grid = this;
				}
				
			}	
		}
	}
}
