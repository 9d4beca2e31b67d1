using UnityEngine;

using UnityEngine.UI;

public class GUIVolume : MonoBehaviour {
	
	bool Show;
	bool Done;
	
	Slider myslider;
	
	float fillamount;
	float increment;
	
	public float delayappear;
	float delaytimer;
	
	Color Bgcolor;
	
	Image[] myImages;
	
	GameObject SMS_obj;
	SaveManagerScript SMS;
	
	// Use this for initialization; Awake, as the pause background may hide the bar in its Start
	void Awake () {
		Show = false;
		Done = false;
		
		fillamount = 0.0f;
		increment = 10.0f;
		myslider = GetComponent<Slider>();
		
		myImages = gameObject.GetComponentsInChildren<Image>();
	}
	public void Appear()
	{
		Show = true;
		Done = false;
		delaytimer = delayappear;
		myslider.interactable = true;
		
		foreach(Image myimage in myImages) {
			myimage.fillAmount = 1.0f;
		}
		UpdateFillAmount();
	}
	public void Disappear()
	{
		Show = false;
		Done = true;
		myslider.interactable = false;
	}
	public void UpdateFillAmount()
	{
		foreach(Image myimage in myImages) {
			Color color = myimage.color;
			color.a = fillamount;
			myimage.color = color;
		}
	}
	public void UpdateTimer()
	{
		if(delaytimer >= 0.0f)
		{
			delaytimer -= UnityEngine.Time.unscaledDeltaTime;
		}
	}
	// Update is called once per frame
	void Update () {
		UpdateTimer();
		if(Show && !Done && delaytimer <= 0.0f)
		{
			fillamount += UnityEngine.Time.unscaledDeltaTime * increment;
			if (fillamount >= 1.0f)
			{
				Done = true;
			}
		}
		if(!Show && Done)
		{
			fillamount -= UnityEngine.Time.unscaledDeltaTime * increment;
			if (fillamount <= 0.0f)
			{
				Done = false;
			}
		}
		UpdateFillAmount();
	}
	
	//Changes the volume when the Volume Slide bar is moved
	public void UpdateVolume(float temp)
	{
		AudioListener.volume = temp ;
	}
}
