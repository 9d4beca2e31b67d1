using UnityEngine;

public class LavaPit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "Player")
		{
			HealthScript hs = col.gameObject.GetComponent<HealthScript>();
			hs.health = -1;
		}
	}
}
