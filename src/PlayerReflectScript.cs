/*
 * Each frame, casts a ray straight along the main camera's view, records where it lands and moves
 * the Playertarget marker there; FirstPersonShooting aims throws at rayhitposition. Each frame
 * also sets the marker's renderer to follow Debug_rendertarget.
 */
using UnityEngine;


public class PlayerReflectScript : MonoBehaviour {

	
	GameObject player;
	
	public float reflectdistance = 10;
	public float faketargetdistance = 10;
	public float collisiondistance = 2;
	public float maxraycastdistance = 300;
	GameObject playertarget;
	public bool Debug_rendertarget = true;
	public bool Debug_drawrayline = true;
	
	public Vector3 rayhitposition;
	
	
	int layermask;
	
	// Use this for initialization
	void Start () {
		playertarget = GameObject.Find("Playertarget");
		player = GameObject.Find("Player");
			
		//create the layermask
		//ignore these layers
		
		layermask = (1 << 12); // background  or other side
        layermask |= (1 << 8); // player and terrain  
		layermask |= (1 << 13); // walls
		layermask |= (1 << 14); // important objs
		layermask |= (1 << 17); // other side
		layermask |= (1 << 16); // dead bodies
		
		layermask |= (1 << 22); // sky side
		layermask |= (1 << 23); // left side
		
		// The listed layer bits are set and then inverted, so the ray hits every layer except
		// those.
		layermask = ~layermask;
	}
	
	void ShootRay()
	{
		RaycastHit hit;
		
		// shoot out the ray
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, maxraycastdistance,layermask)) 
		{		
			if(Debug_drawrayline)
			{
				Debug.DrawLine(Camera.main.transform.position,hit.point);
			}

			
			if(Debug_drawrayline)
			{
				Debug.DrawLine(player.transform.position, hit.point, Color.red);
			}
			
			Debug.DrawLine(player.transform.position, hit.point, Color.red);
			// On a hit the marker and rayhitposition go to the hit point; on a miss both go to
			// faketargetdistance ahead of the camera.
			playertarget.transform.position = rayhitposition = hit.point;
		}
		else
		{
			playertarget.transform.position = rayhitposition = Camera.main.transform.position + faketargetdistance * Camera.main.transform.forward;
		}
	}
	
	
	void SetRenderTarget()
	{
		playertarget.GetComponent<Renderer>().enabled = Debug_rendertarget;
	}
	
	// Update is called once per frame
	void Update () {
		
		SetRenderTarget();
		ShootRay();
	
	}
	

}
