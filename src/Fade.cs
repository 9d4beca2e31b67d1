/*
 * Fades a GUITexture overlay between transparent and MaxAlpha/255 opacity using real time, so
 * fades keep running while Time.timeScale is 0. FadeIn moves alpha toward the maximum and FadeOut
 * moves it to zero. IsFadeOutComplete is true only once alpha has reached zero in fade-out mode.
 */
using UnityEngine;

public class Fade : MonoBehaviour {

    GameObject player;
    public float FadeSpeed = 0.5f;
    /// <summary>
    /// MaxAlpha uses a 0 to 255 scale and is divided by 255 to get Unity's 0 to 1 alpha; the
    /// default 255 gives 1.
    /// </summary>
    public float MaxAlpha = 255.0f;

    /// <summary>
    /// Starts as the default Color (0,0,0,0), so the overlay is black and only alpha ever changes.
    /// </summary>
    Color textureColor;
    private bool fadeout = true;
    private bool fadeoutcomplete = false;
    public bool startWithBlack = true;
	// Use this for initialization
	void Start () {
        if (startWithBlack)
        {
            textureColor.a = MaxAlpha / 255.0f;
            guiTexture.color = textureColor;
            fadeout = true;
        }

	}

    void Awake()
    {

    }

    public void FadeIn()
    {
        fadeout = false;
    }

    public void FadeOut()
    {
        fadeout = true;
    }

    public bool IsFadeOutComplete()
    {
        return fadeoutcomplete;
    }

	// Update is called once per frame
	void Update () {

        if (fadeout == false)
        {
            fadeoutcomplete = false;
            if (guiTexture.color.a < MaxAlpha / 255.0f)
            {
                textureColor.a += FadeSpeed*Time.unscaledDeltaTime;
                guiTexture.color = textureColor;
            }
            else
            {
                textureColor.a = MaxAlpha / 255.0f;
                guiTexture.color = textureColor;
            }
        }
        else
        {
            if (guiTexture.color.a > 0)
            {
                // Alpha drops by FadeSpeed per real second, so the default 0.5 takes 2 seconds
                // from fully opaque. Completion is flagged on the first frame alpha is no longer
                // above zero.
                textureColor.a -= FadeSpeed * Time.unscaledDeltaTime;
                guiTexture.color = textureColor;

                fadeoutcomplete = false;
            }
            else
            {
                textureColor.a = 0;
                guiTexture.color = textureColor;
                fadeoutcomplete = true;
            }
        }
	}
}
