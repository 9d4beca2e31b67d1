/*
 * Sets this object's HealthScript health to 0 when the key for its style, PageDown or PageUp, is
 * pressed; each object reacts to one key only.
 */
using UnityEngine;

public class HackSweep : MonoBehaviour {

    public enum KillStyle { PageDown, PageUp, };

    public KillStyle style;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (style == KillStyle.PageDown && Input.GetKeyDown(KeyCode.PageDown))
        {

            Die();
        }
        if (style == KillStyle.PageUp && Input.GetKeyDown(KeyCode.PageUp))
        {

            Die();
        }
	}

    void Die () {

        HealthScript scr = GetComponent<HealthScript>();
        scr.health = 0;
    }
}
