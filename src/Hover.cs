/*
 * Keeps its object bobbing up and down around a base height. UpdateYpos sets the base; GetY
 * returns it.
 */
using UnityEngine;

public class Hover : MonoBehaviour {

	public float amplitude = 0.1f;
	public float speed = 2.0f;

	private float ypos;
	private float angle;

	void Awake () {
		ypos = transform.position.y;
	}

	public void UpdateYpos(float y)
	{
		ypos = y;
	}

	public float GetY()
	{
		return ypos;
	}

	// Update is called once per frame
	void Update () {
		angle += speed * Time.deltaTime;
		Vector3 pos = transform.position;
		pos.y = ypos + Mathf.Sin(angle) * amplitude;
		transform.position = pos;
	}
}
