using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class NodeComparer : IComparer
{
	int IComparer.Compare (object a, object b)
	{
		Node lhs = (Node)a;
		Node rhs = (Node)b;
		if (lhs.totalCost_ > rhs.totalCost_)
			return 1;
		else if (lhs.totalCost_ < rhs.totalCost_)
			return -1;
		return 0;
	}
}
//Class to hold a Node, need to compare the cost
class Node
{
	public float cost_; 			//stored cost
	public float totalCost_;		//stored cost
	
	//Next node to set towards
	int posX_;
	int posY_;
	
	int parentX_;
	int parentY_;

	public Node()
	{
		cost_ = -1.0f;
		totalCost_  = 0.0f;
		posX_ = posY_ = parentX_ = parentY_ = 0;
	}
	public Node( float cost, float totalcost, int posX, int posY, int parentX, int parentY)
	{
		cost_ = cost;
		posX_ = posX;
		posY_ = posY;
		parentX_ = parentX;
		parentY_ = parentY;
		totalCost_ = totalcost;
	}
	public override bool Equals(object o)
	{
		return this == (Node)o;
	}
	
	
	
	//Resets all Values
	public void Clear()
	{
		cost_ = -1;
		totalCost_ = 0;
		posX_ = posY_ = parentX_ = parentY_ = 0; 	
	}
	public void Copy(Node rhs)
	{
		cost_ = rhs.cost_;
		totalCost_ = rhs.totalCost_;
		parentX_ = rhs.parentX_;
		parentY_ = rhs.parentY_;
		posX_ = rhs.posX_;
		posY_ = rhs.posY_;
	}
	
	//inlines, because god forbids there be function calls.
	public int GetX() { return posX_; }
	public int GetY() { return posY_; }
	
	public int GetParentX() { return parentX_; }
	public int GetParentY() { return parentY_; }
	
	//Prints to console the content of the node, remover for release
	public void Print()
	{
		Debug.Log ("X : " + posX_ + " , " + posY_);
		Debug.Log ("Cost : " + cost_);
		Debug.Log ("TotalCost : " + totalCost_);
		Debug.Log ("PX : " + parentX_ + " , " + parentY_);
	}
	
	//Operator Overloads for comparison
	public static bool operator <(Node lhs , Node rhs)            { return lhs.totalCost_ < rhs.totalCost_; }
	public static bool operator >(Node lhs , Node rhs)            { return lhs.totalCost_ > rhs.totalCost_; }
	public static bool operator ==  (Node lhs, Node rhs)          { return lhs.posX_ == rhs.posX_ && lhs.posY_ == rhs.posY_; }
	public static bool operator !=  (Node lhs, Node rhs)          { return  lhs.posX_ != rhs.posX_ || lhs.posY_ != rhs.posY_; }

}

public class PathFinder : MonoBehaviour	
{
	//Grid to find paths on:
	public Grid grid;
	private Node[,] openList;	//opened List
	private Node[,] closedList;	//Closed list
	private Node[,] NodeCache;  //For Faster Resetting Purpose

	public GameObject debugobj;
	
	/*-----------------------*/
	public int destX;
	public int destY;
	/*-----------------------*/
	
	//Stack to act as PQ
	private ArrayList stack = new ArrayList();
	//Path to follow
	private ArrayList path = new ArrayList();
	private int currX;
	private int currY;

	private bool found;	//Found boolean
	private bool begin; 
	
	private float root_2;
	
	//Player:
	private GameObject player;
	private AllGrids theGrids;
	void Start () 
	{
		theGrids = GameObject.Find("AllGrids").GetComponent<AllGrids>();
		
		destX = destY = -1;
		player = GameObject.FindGameObjectWithTag("Player");
		begin = false;
		root_2 = Mathf.Sqrt(2);
		found = false;
		if (grid != null)
			InitGrids();
	}
		//updates the pathfinding based on the given grid system
	//Given a Destx and destY and currentx and currentY perform pathFinding
	void Pathfindingg()
	{
		while (begin && (destX != -1 || destX != destY))
		{
			if (found == true)
			{
				Debug.Log ("Found");
				int fpr = destX; int fpc = destY;
				path.Clear();
				while(fpr != currX || fpc != currY)
				{
					path.Add (grid.GetVecPosition(fpr,fpc, this.transform.position.y + 5.0f));
					
					int prevfpr = fpr;
					int prevfpc = fpc;
					int parentX = NodeCache[fpr,fpc].GetParentX();
					fpc = NodeCache[fpr,fpc].GetParentY();
					fpr = parentX;
					if (prevfpr == fpr && prevfpc == fpc)
					{
						break;
					}
					if (fpr == currX && fpc == currY)
						break;
				}
				path.Add(grid.GetVecPosition(fpr,fpc, this.transform.position.y + 5.0f));
				path.Reverse();
				destX = destY = -1;
				begin = false;
				break;
			}
			
			if (stack.Count > 0)
			{
				stack.Sort(new NodeComparer());	
				Node top = (Node)(stack[0]);
				stack.RemoveAt(0); //Pop Node
				Debug.Log ("Top : " + top.GetX() + " , " + top.GetY());
				
				//Found Goal
				if(top.GetX() == destX && top.GetY() == destY)
				{
					found = true;
					return;
				}
				GrabNeighbours(top);
				
			}
			else
			{
				destX = destY = -1;
				begin = false;
			}
		}
	}
	//updates the pathfinding based on the given grid system
	//Given a Destx and destY and currentx and currentY perform pathFinding
	IEnumerator Pathfinding()
	{
		while (begin && (destX != -1 || destX != destY))
		{
			if (found == true)
			{
				int fpr = destX; int fpc = destY;
				path.Clear();
				while(fpr != currX || fpc != currY)
				{
					path.Add (grid.GetVecPosition(fpr,fpc, this.transform.position.y + 5.0f));
					
					int prevfpr = fpr;
					int prevfpc = fpc;
					int parentX = NodeCache[fpr,fpc].GetParentX();
					fpc = NodeCache[fpr,fpc].GetParentY();
					fpr = parentX;
					if (prevfpr == fpr && prevfpc == fpc)
					{
						break;
					}
					if (fpr == currX && fpc == currY)
						break;
					
				}
				path.Add(grid.GetVecPosition(fpr,fpc,this.transform.position.y + 5.0f));
				path.Reverse();
				destX = destY = -1;
				begin = false;
				break;
			}
			
			if (stack.Count > 0)
			{
				stack.Sort(new NodeComparer());	
				Node top = (Node)(stack[0]);
				stack.RemoveAt(0); //Pop Node
				
				//Found Goal
				if(top.GetX() == destX && top.GetY() == destY)
				{
					found = true;
				}
				else
					GrabNeighbours(top);
				
			}
			else
			{
				destX = destY = -1;
				begin = false;
			}
			
		}
		yield return null;
	}
	void Update () 
	{
	}
	public void BeginSearch(Vector3 destPos, Vector3 currentPos)
	{
		FindCorrectGrid(destPos, currentPos);
		
		int[] dd = grid.GetGridPosition	(destPos);
		destX = dd[0];
		destY = dd[1];
		int[] dc = grid.GetGridPosition(currentPos);
		
		currX = dc[0];
		currY = dc[1];
		
		BeginSearch (destX,destY, currX,currY);
	
	}
	public void BeginSearch(int gr , int gc, int cr, int cc)
	{
		found = false; //reset
		
		//If Path not even valid, or the agent is off this grid, return
		if (gr >= grid.Grid_X || gc >= grid.Grid_Y || gr < 0 || gc < 0
			|| cr >= grid.Grid_X || cc >= grid.Grid_Y || cr < 0 || cc < 0)
		{
			return; //Invalid Search
		}
		if (grid.isWall(gr,gc))
		{
			return; //Invalid Search
		}
		destX = gr;
		destY = gc;
		currX = cr;
		currY = cc;
		
		//Reset Values Efficient since same number of loops
		for (int i = 0 ; i < grid.Grid_X ; ++i)
		{
			for (int j = 0; j < grid.Grid_Y; ++j)
			{
				NodeCache[i,j].Clear();
			}
		}
		
		//Reset All necessary Constants
		found = false;
		begin = true;
		
		//Clear Priority Queue
		stack.Clear();
		
		//Push First Node
		stack.Add (new Node(	0, // cost of node
								0,
								currX,	//X Pos
			 	 	 	 	 	currY,	//y Pos
			 				 	-1,	//Set Negative meaning Root node (In PathFinding)
			 				 	-1));
		
		//start Coroutine
	
		StopCoroutine("Pathfinding");
		StartCoroutine("Pathfinding");
	}

	//Grabs All the Available neighbours of the node
	//Checks if the f(N) of the node (Available only if it's open
	void GrabNeighbours(Node curNode)
	{
		//This is to prevent him from turing through corners at certain graph configurations
		//Node can only must certain orientation to be able to enter a corner
		bool isDiagUp = true;
		bool isDiagDown = true;
		bool isDiagLeft = true;
		bool isDiagRight = true;
		//check to the right
		float cost;
		int cx = curNode.GetX();	//Current X
		int cy = curNode.GetY(); //Current Y
		if ( cx + 1 < grid.Grid_X && !grid.isWall(cx+1,cy) )
		{
			isDiagRight = false;
				cost = CalculateCost(1,curNode.cost_ + 1,cx + 1, cy);
			AddToList(cx + 1, cy,cx ,cy, curNode.cost_ + 1, cost );
			
		}
		//check to the left
		if(cx - 1 >= 0 && !grid.isWall(cx-1,cy))
		{
			isDiagLeft = false;
				cost =  CalculateCost(1,curNode.cost_ + 1,cx - 1, cy);
			AddToList(cx - 1, cy,cx ,cy, curNode.cost_ + 1, cost);
		
		}
		//check Down
		if(cy - 1 >= 0  && !grid.isWall(cx,cy-1))
		{
			isDiagUp = false;
				cost = CalculateCost(1,curNode.cost_+ 1, cx , cy - 1);
			
			AddToList(cx , cy - 1,cx ,cy, curNode.cost_ + 1, cost );
		}
		//check Up
		if(cy + 1 < grid.Grid_Y  && !grid.isWall(cx,cy+1))
		{
			isDiagDown = false;
				cost =  CalculateCost(1,curNode.cost_+ 1, cx , cy + 1);
			AddToList(cx , cy + 1,cx ,cy, curNode.cost_ + 1, cost);
			
		}
		//Check RightDown
		if (!isDiagUp && !isDiagRight && cy - 1 >= 0 && cx + 1 < grid.Grid_X 
			&& !grid.isWall(cx+1,cy-1))
		{
			cost = CalculateCost(1,curNode.cost_ + root_2, cx + 1, cy - 1);
		     AddToList(
				cx + 1, cy - 1,cx ,cy,
				curNode.cost_ + root_2,
				cost);
		}
		//Check RightUp
		if (!isDiagDown && !isDiagRight && cy + 1 < grid.Grid_Y && cx + 1 < grid.Grid_X  && !grid.isWall(cx+1,cy+1))
		{
			cost = CalculateCost(1,curNode.cost_ + root_2,cx + 1, cy + 1);
			AddToList(
			cx + 1, cy + 1,cx ,cy,
			curNode.cost_ + root_2,
			cost);
		}
		//Check LeftDown
		if(!isDiagUp && !isDiagLeft && cy - 1 >= 0 && cx - 1 >= 0  && !grid.isWall(cx-1,cy-1))
		{
			cost = CalculateCost(1,curNode.cost_ + root_2,cx - 1, cy - 1);
			AddToList(
				cx - 1, cy - 1,cx ,cy,
				curNode.cost_ + root_2, 
				cost);
		}
		//Check LeftUp
		if(!isDiagDown && !isDiagLeft && cy + 1 < grid.Grid_Y && cx - 1 >= 0  && !grid.isWall(cx-1,cy+1))
		{
			cost = CalculateCost(1,curNode.cost_ + root_2, cx - 1, cy + 1);
			AddToList(
				cx - 1, cy + 1,cx ,cy,
				curNode.cost_ + root_2, 
				cost);
		}
	}
	
	float CalculateCost(float weight, float curCost, int r, int c)
	{
		float xdist = Mathf.Abs(r - destX);
		float ydist = Mathf.Abs(c - destY);
		
		//heuristics to calculate distance
		float h = Mathf.Min(xdist,ydist) * root_2 //diagonal_Path_Influence_Cost
				  +  Mathf.Max(xdist,ydist) - Mathf.Min(xdist,ydist); //Straight_Path
		return curCost + h * weight;
	}
	//Adds A node into the Stack for future computation
	//Note We Only Need the Parent's X and Y since we iterate through the entire 2D array in CLoseList
	//Hence the position is already recored IMPLICITELY
	void AddToList(int r, int c,int pr,int pc, // cur r and cur c, parent r and parent c
					float cost, float total) // Cost and Total Cost
	{
		Node currentNode = new Node(
			cost,
			total,
			r, c,
			pr,pc);
		//Check OpenList
		if (openList[r,c].cost_ != -1 )
		{
			//Becomes Row then column
			if (currentNode < openList[r,c])
			{
				openList[r,c].Copy(currentNode);
			}
			return;
		}
		// check closedlist
		if (closedList[r,c].cost_ != -1)
		{
			if (currentNode < closedList[r,c])
			{
				openList[r,c].Copy(currentNode);
			}
			return;
		}
		//Not opened Nor closed hence if there does not exist a node already.
		openList[r,c].Copy(currentNode);
		stack.Add(openList[r,c]);
	}
	
	public ArrayList getPath() { return path; }
	public bool pathFound() { return found; }
	
	
	/*-------------------------------------------------------------------*/
	
	private List<Grid> FindGridsIBelong(Vector3 position)
	{
		List<Grid> Belong = new List<Grid>();
		foreach (Grid grid in theGrids.Grids)
		{
			int[] gridpos = grid.GetGridPosition(position);
			if (gridpos[0] < 0 || gridpos[1] < 0 || gridpos[0] >= grid.Grid_X || gridpos[1] >= grid.Grid_Y)
				continue;
			Belong.Add (grid);
		}
		return Belong;
	}
	
	public void FindCorrectGrid(Vector3 dest, Vector3 mypos)
	{
		List<Grid> MyGrids = FindGridsIBelong(mypos);
		List<Grid> DestGrids = FindGridsIBelong(dest);
		for (int i = 0; i < MyGrids.Count; ++i)
		{
			for (int j = 0; j < DestGrids.Count; ++j)
			{
				if (MyGrids[i] == DestGrids[j])
				{
					ChangeGrids(MyGrids[i]);
					return;
				}
				
			}
		}
	}
	//as u call again , need to wipe the old cache
	//Uses Inlines, looping every new Grid System, .. Memory Optimization
	void ChangeGrids(Grid val)
	{
		if (grid == null)
		{
			grid = val;
			InitGrids();
			return;
		}
		if (grid == val)
			return ;
		
		grid = val;
		InitGrids();
	}
	
	void InitGrids()
	{
		NodeCache = new Node[grid.Grid_X,grid.Grid_Y];
		openList = closedList = NodeCache;
		for (int r = 0; r < grid.Grid_X; ++r)
		{
			for (int c = 0; c < grid.Grid_Y; ++c)
			{
				NodeCache[r,c] = new Node();
				openList[r,c] = closedList[r,c] = NodeCache[r,c];
			}
		}
	}
}
