using UnityEngine;

public class MoveToTarget : MonoBehaviour 
{
	public float Speed;
	public GameObject target;
	// Use this for initialization
	void Start () 
	{
	
	
	}
	// Update is called once per frame
	void Update () 
	{
		
		
		if (target == null)
		{
			Destroy(gameObject);
			return ;
		}
		if (Vector3.Magnitude(transform.position - target.transform.position) <= 0.3f)
		{
			Destroy(gameObject);
		}
		else
		{
			Vector3 dir = target.transform.position - transform.position;
			Vector3 newpos = transform.position;
			newpos.y = GetComponent<Hover>().GetY();
			newpos = newpos + dir.normalized * Speed * Time.deltaTime;
			transform.position = newpos;
			
			//Update Itself The y_pos given that he is currently hovering.
			GetComponent<Hover>().UpdateYpos(transform.position.y);
			
			Vector4 color = renderer.material.color;
			color.w -= Time.deltaTime / 2.5f;
			
			renderer.material.color = color;
		}
	}
}
