using UnityEngine;

public class CrateScript : MonoBehaviour
{
	private Vector3 originalPos;
	private Vector3 beforePushPos;
	private Vector3 destination = Vector3.zero;
	public float spd = 0.1f;
	private float minDiff = 0.1f;

	// Use this for initialization
	void Start () 
	{
		originalPos = transform.position;
		destination = originalPos;
		beforePushPos = originalPos;
	}


	/// <summary> Handle collision with a rigidbody.
	/// </summary>
	/// <param name="obj">colliding object.</param>
	void OnCollisionEnter(Collision obj) 
	{
		if (obj.gameObject.GetComponent<Rigidbody>() != null)
		{
			destination = beforePushPos; //rewind to before pushed
		}

		if (obj.gameObject.tag == "EnemyBullet")
			ResetPosition();
	}

	/// <summary> Activated by player
	/// Called from player update.
	/// </summary>
	/// <param name="dir">direction.</param>
	public void PushDir(Vector3 dir)
	{
		beforePushPos = transform.position;
		bool alongX = false;
		Vector3 alongRight = Vector3.Project(dir, transform.right);
		Vector3 alongForward = Vector3.Project(dir, transform.forward);
		alongX = Vector3.Magnitude(alongRight) > Vector3.Magnitude(alongForward);
		Vector3 moveBy = Vector3.zero;
		if (alongX)
		{
			if (Vector3.Dot(dir, transform.right) > 0)
				moveBy.x = 1f;
			else
				moveBy.x = -1f;
		}
		else
		{
			if (Vector3.Dot(dir, transform.forward) > 0)
				moveBy.z = 1f;
			else
				moveBy.z = -1f;
		}
		destination = transform.position + transform.TransformDirection(moveBy);
	}
	void ResetPosition()
	{
		transform.position = originalPos;
		destination = originalPos;
	}

	// Update is called once per frame
	void Update () 
	{
		// How long we need to go
		float dif = Vector3.Distance(transform.position, destination);
		//only move when needed to
		if (dif >= minDiff)
		{
			transform.position = Vector3.Lerp(transform.position, destination, spd);
		}
	}
}
