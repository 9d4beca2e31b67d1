/*
 * After StartToPop, adds scaleMultiplier times sin(angle) to every axis as angle runs from 0 to
 * pi, then restores the default scale. With spd 10, a pop lasts about pi/10, roughly 0.31 real
 * seconds, and peaks at +0.25.
 */
using UnityEngine;

public class GUIPopUpAndDown : MonoBehaviour {

    public float spd = 10;
    public float scaleMultiplier = 0.25f;

    private Vector3 defaultScale;
    private bool pop;
    private float angle;
	// Use this for initialization
	void Start () {

        defaultScale = transform.localScale;
        angle = 0;
	}
	
	// Update is called once per frame
	void Update () {

        if (pop == true)
        {
            angle += spd * Time.unscaledDeltaTime;
            transform.localScale = defaultScale + Vector3.one * (Mathf.Sin(angle)) * (scaleMultiplier);
            if (angle > Mathf.PI)
            {
                pop = false;
                angle = 0;
                transform.localScale = defaultScale;
            }
        }
	}

    public void StartToPop()
    {
        pop = true;
    }
}
