using UnityEngine;

public class AssassinTarget : MonoBehaviour {
	
	private bool dying;
	private Vector3 disappearSize;

	// Use this for initialization
	void Start ()
	{
		disappearSize = new Vector3(0.1f,0.1f,0.1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (dying)
		{
			transform.localScale -= disappearSize;
		
			if (Vector3.Max (transform.localScale, disappearSize) == disappearSize)
			{
				Destroy(this.gameObject);
			}
		}
	}

	public void Activated()
	{
		dying = true;
	}
}
