/*
 * A smaller pause panel background with the same two per-frame animations as the main one. Fill
 * grows or shrinks at 4 per second through Show and Done. Alpha snaps to 1 or fades toward 0
 * through Fade. Start calls Disappear, so the panel begins in its hiding state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseBGsmallGUI : MonoBehaviour {
	bool Show;
	bool Done;
	//True for fade, false for siblings
	bool Fade;
	
	Image myimage;
	Color mycolor;
	
	float fillamount;
	float increment;
	float ColorAlphacrement;
	
	// Use this for initialization
	void Start () {
		Show = false;
		Done = false;
		Fade = false;
		
		fillamount = 0.0f;
		increment = 4.0f;
		ColorAlphacrement = 4.0f;
		
		myimage = GetComponent<Image>();
		myimage.fillAmount = fillamount;
		mycolor = myimage.color;
		
		Disappear();
	}
	public bool IsDone()
	{
		return Done;
	}
	public void FadeComeIn()
	{
		Fade = false;
	}
	public void FadeGoAway()
	{
		Fade = true;
	}
	void FadeAway()
	{
		mycolor = myimage.color;
		
		// At or below zero alpha, the image is no longer written, and a frame's step may leave it
		// slightly negative.
		if (mycolor.a <= 0.0f)
		{
			mycolor.a = 0.0f;
		}
		else
		{
			mycolor.a -= ColorAlphacrement * UnityEngine.Time.unscaledDeltaTime;
			myimage.color = mycolor;
		}
	}
	
	void FadeAppear()
	{
		mycolor = myimage.color;
		mycolor.a = 1.0f;
		myimage.color = mycolor;
	}
	public void Appear()
	{
		Show = true;
		Done = false;
		Fade = false;
		// Index 0 moves the panel behind its siblings so buttons and images drawn later stay on
		// top.
		this.transform.SetSiblingIndex(0);
	}
	public void Disappear()
	{
		Show = false;
		Done = true;
		Fade = true;
	}
	
	public void UpdateFillAmount()
	{
		myimage.fillAmount = fillamount;
	}
	
	// Update is called once per frame
	void Update () {
		if (Fade)
		{
			FadeAway();
		}
		else
		{
			FadeAppear();
		}
		
		// Show with Done false grows the fill, and reaching 1 sets Done. Hide sets Done true so
		// the fill shrinks, and reaching 0 clears Done, which stops it.
		if (Show & !Done)
		{
			fillamount += UnityEngine.Time.unscaledDeltaTime * increment;
			if (fillamount >= 1.0f)
			{
				Done = true;
			}
		}
		if (!Show & Done)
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
