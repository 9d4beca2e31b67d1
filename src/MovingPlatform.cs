using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class MovingPlatform : MonoBehaviour {
	private Vector3 maxPos;
	private Vector3 minPos;
	private Vector3 targetPos;
	private Vector3 distMove;
	public bool OneDirection = false; //platform only go 1 way

	public float totalTime = 1.0f; //time to move from maxpos to minpos
	public float dist = 1.0f; //total distance to move from centerpos
	private Vector3 velocity = Vector3.zero;
	public Vector3 dir = Vector3.zero; 

	private List<GameObject> objects = new List<GameObject>(); //what the platform is carrying
	
	public bool ActivatedAtStart = true;

	void Start () {
		//dir asset checker
		Vector3 dirChecker = dir;
		dir.Normalize();
		if (dir != dirChecker)
		{
			Debug.Log(gameObject.name + "MovingPlatform Script: dir Normalize!");
		}

		//calculate Circle
		if (!OneDirection){
			maxPos = gameObject.transform.position + dir * dist; //centerpos + maxdist
			minPos = gameObject.transform.position - dir * dist;
		}else{
			//calculate new position
			minPos = gameObject.transform.position;
			maxPos = gameObject.transform.position + dir * 2f * dist;
		}

		//calculate total velocity dist
		velocity = dir * ( (dist*2f) / totalTime); //change the value dependent on the dist value calculation!
		targetPos = maxPos;

		//event activated!
		enabled = ActivatedAtStart;
	}

	void FixedUpdate () {
		if (enabled)
		{
			//check furthest
			Vector3 curPosition = transform.position;
			if (!OneDirection){
				if (curPosition == maxPos)
				{
					targetPos = minPos;
					//reverse
					velocity *= -1.0f;
					dir *= -1f;
				}else if (curPosition == minPos)
				{
					targetPos = maxPos;
					//reverse
					velocity *= -1.0f;
					dir *= -1f;
				}
			}
			//actual moving
			Vector3 futurePos = Vector3.MoveTowards(curPosition,targetPos,(dist*2f) / (totalTime) * Time.deltaTime);
			distMove = futurePos - curPosition;
			rigidbody.MovePosition(futurePos);

			//move objects
			foreach (GameObject o in objects)
			{
				if (o)
				{
					if (o.GetComponent<CharacterController>() != null)
					{
						CharacterController controller = o.GetComponent<CharacterController>();
						controller.Move(distMove);
					}else if (o.GetComponent<Rigidbody>() != null)
					{
						Rigidbody rigidbod = o.GetComponent<Rigidbody>();
						Vector3 newrigidpos = o.transform.position + distMove;
						rigidbod.MovePosition(newrigidpos);
					}else
					{
						o.transform.position = o.transform.position + distMove;
					}
				}
			}
			//remove any objects
			objects.RemoveAll((item) => item == null);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name != "Floor" && col.gameObject.tag != "Wall")
		{
			objects.Add(col.gameObject);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.name != "Floor" && col.gameObject.tag != "Wall")
		{
			objects.Remove(col.gameObject);
		}
	}

	public void Activated(){
		enabled = !enabled;
	}
}
