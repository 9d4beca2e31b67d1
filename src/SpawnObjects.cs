/*
 * Every interval seconds, spawns a copy of objToSpawn at this position and adds a MoveToTarget
 * that sends it toward targetToMoveTo at speed. The timer starts at 0, so the first spawn comes on
 * the first frame.
 */
using UnityEngine;

public class SpawnObjects : MonoBehaviour {

	// Use this for initialization
    public GameObject objToSpawn;
    public GameObject targetToMoveTo;
    public float interval;
    private float timer;
    public float speed;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (timer <= 0)
        {
            GameObject go = (GameObject)Instantiate(objToSpawn, transform.position, Quaternion.identity);
            MoveToTarget target = go.AddComponent<MoveToTarget>();
            target.Speed = speed;
            target.target = targetToMoveTo;
            timer = interval;
        }
        else
        {
            timer -= Time.deltaTime;
        }
	}
}
