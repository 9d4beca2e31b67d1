/*
 * Switches on every GameObject listed in l_Gameobject once, when Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetActiveOnRun : MonoBehaviour {

    public List<GameObject> l_Gameobject;

    void Start ()
    {
        foreach (GameObject g in l_Gameobject)
        {
            g.SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    
}
