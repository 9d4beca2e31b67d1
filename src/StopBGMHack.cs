/*
 * A component whose Start and Update methods are both empty.
 */
using UnityEngine;

public class StopBGMHack : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
