/*
 * While the player's FirstPersonController reports isDeflect, grows the crosshair's x and y scale
 * by ScaleSpeed per real second until x reaches ten times its starting value. At other times it
 * snaps back to the starting scale.
 */
using UnityEngine;

public class CrosshairScale : MonoBehaviour {

    FirstPersonController fpc;
    Vector3 defscale;
    float maxscale;
    public float ScaleSpeed = 0.2f;
	// Use this for initialization
	void Start () {
        fpc = GameObject.Find("Player").GetComponent<FirstPersonController>();
        defscale = gameObject.transform.localScale;
        maxscale = defscale.x * 10.0f;
	}
	
	// Update is called once per frame
	void Update () {
        if (fpc.isDeflect())
        {
            float temp_x = gameObject.transform.localScale.x;
            float temp_y = gameObject.transform.localScale.y;
            if(temp_x < maxscale){
                // unscaledDeltaTime keeps the growth going while Time.timeScale is 0. The last
                // step can slightly overshoot maxscale.
                temp_x += ScaleSpeed*Time.unscaledDeltaTime;
                temp_y += ScaleSpeed*Time.unscaledDeltaTime;
                gameObject.transform.localScale = new Vector3(temp_x, temp_y, 1);
            }
        }
        else
        {
            gameObject.transform.localScale = defscale;
        }
	}
}
