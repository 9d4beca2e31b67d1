/*
 * Marks grid cells as blocked: on a trigger with any collider not excluded below, the probe writes
 * its position into the grid's collision map and into that object's ModifyGrid if it has one, then
 * destroys itself. Otherwise it destroys itself after destructdelaytime seconds, except while its
 * height is exactly 13.
 */
using UnityEngine;

public class DetectCollisionObject : MonoBehaviour {
    public Grid grid;
    private float counter = 0f;
    public float destructdelaytime = 0.1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.position.y == 13)
            return;
        counter += Time.deltaTime;
        if (counter >= destructdelaytime) {
            Destroy(gameObject);
        }
	
	}

    void OnTriggerEnter(Collider col) {
        if (col.tag != "Player" && col.tag != "MovingPlatform" && col.GetType().ToString() != "UnityEngine.SphereCollider" && col.tag != "Door") {
            ModifyGrid check = col.gameObject.GetComponent<ModifyGrid>();
            if(check != null) {
                check.gridToTouch = grid;
                check.positions.Add(transform.position);
            }
            grid.UpdateGridCollisionMap(transform.position);
            Destroy(gameObject);
        }
    }
}
