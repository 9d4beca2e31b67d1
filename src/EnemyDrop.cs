/*
 * Drop draws one integer from randMin up to but not including randMax and instantiates, one unit
 * above this object, every ItemDrop whose range strictly contains it, so overlapping ranges can
 * drop several items and a value on a boundary drops none.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnemyDrop : MonoBehaviour {

    public int randMin;
    public int randMax;
    public List<ItemDrop> list_item; 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Drop()
    {
        int chance = Random.Range(randMin, randMax);
        GameObject obj = null;

        foreach (ItemDrop i in list_item) 
            if (i.item && chance > i.min && chance < i.max)
            {
                obj = Instantiate(i.item) as GameObject;
                obj.transform.position= new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z);
                obj.transform.localRotation = i.item.transform.localRotation;
            } 


    }
}
