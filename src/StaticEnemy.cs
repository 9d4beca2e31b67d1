/*
 * Fires a bullet every shotcooldown seconds, starting on the first frame. Each bullet spawns one
 * unit ahead along transform.forward and gets a single impulse of bulletSpeed in that direction.
 */
using UnityEngine;

public class StaticEnemy : MonoBehaviour {
    public float shotcooldown;
    public GameObject bullet;
    float shottimer;
    public float bulletSpeed;
	// Use this for initialization
	void Start () {
        shottimer = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (shottimer <= 0)
        {
            GameObject go = (GameObject)Instantiate(bullet, transform.position + transform.forward, transform.rotation);
            go.rigidbody.AddForce(transform.forward * bulletSpeed, ForceMode.Impulse);
            shottimer = shotcooldown;
        }
        else
        {
            shottimer -= Time.deltaTime;
        }
	}
}
