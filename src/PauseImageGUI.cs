/*
 * A pause menu image that wipes in by fill after delayappear seconds of unscaled time, and wipes
 * out at once when hidden. Appear raises it to sibling index 12.
 */
using UnityEngine;

using UnityEngine.UI;

public class PauseImageGUI : MonoBehaviour {
    public bool Show;
    public bool Done;

    RectTransform rect;
    Image myimage;
    float fillamount;
    float increment;

    public float delayappear;
    public float delaytimer;
	// Use this for initialization
	void Start () {
        Show = false;
        Done = false;

        fillamount = 0.0f;
        increment = 10.0f;

        myimage = GetComponent<Image>();
        rect = GetComponent<RectTransform>();

        myimage.fillAmount = fillamount;
	}
    public void Appear()
    {
        Show = true;
        Done = false;
        delaytimer = delayappear;

        // Index 12 sets where the image sits among its siblings, which also sets which of them
        // draw over it.
        this.transform.SetSiblingIndex(12);

    }
    public void Disappear()
    {
        Show = false;
        Done = true;
    }

    public void UpdateFillAmount()
    {
        myimage.fillAmount = fillamount;
    }
    public void UpdateTimer()
    {
        if (delaytimer >= 0.0f)
        {
            delaytimer -= UnityEngine.Time.unscaledDeltaTime;
        }
    }


	// Update is called once per frame
	void Update () {
        UpdateTimer();

        // With increment 10 the fill takes about 0.1 seconds and may pass 1 by one step, since it
        // is not clamped here.
        if (Show && !Done && delaytimer <= 0.0f) {
            fillamount += UnityEngine.Time.unscaledDeltaTime * increment;
            if (fillamount >= 1.0f)
            {
                Done = true;
            }
        }

        // Disappear sets Done true so this branch shrinks the fill, and reaching 0 clears Done and
        // stops it.
        if (!Show && Done)
        {
            fillamount -= UnityEngine.Time.unscaledDeltaTime * increment;
            if (fillamount <= 0.0f)
            {
                Done = false;
            }
        }

        UpdateFillAmount();
	}
}
