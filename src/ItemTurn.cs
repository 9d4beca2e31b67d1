using UnityEngine;

public class ItemTurn : MonoBehaviour {
	public float xe;
	public float ye;
	public float ze;
	
	void Start () {
		ze += Random.Range (0f,180f);
	}

	
	// Update is called once per frame
	void Update () {
		transform.Rotate(xe*Time.deltaTime, ye*Time.deltaTime, ze*Time.deltaTime);
	}
}
