using UnityEngine;
using System.Collections.Generic;

public class AllGrids : MonoBehaviour {

    public List<Grid> Grids;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
