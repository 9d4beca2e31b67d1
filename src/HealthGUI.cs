/*
 * Draws a health bar from the player's HealthScript health, read as out of 100. With Top set it
 * follows health directly. Otherwise it jumps up at once on a gain, but on a loss it waits delay
 * seconds of unscaled time and then drains toward the new value at healthcrement per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthGUI : MonoBehaviour {
	
	public float currenthealth = 100.0f;
	public float healthcrement = 5.0f;
	
	Image myimage;
	
	GameObject player;
	HealthScript HS;
	
	public bool Top;
	
	public bool Minusing;
	public float delaytimer;
	public float delay = 1.0f;
	// Use this for initialization
	void Start () {
		myimage = GetComponent<Image>();
		player = GameObject.Find("Player");
		HS = player.GetComponent<HealthScript>();
		
		delaytimer = delay;
	}
	
	void UpdateGUI(float amount)
	{
		// A 12.5% base fill always shows, so health 50 gives 0.125 + 0.5 * 0.875 = 0.5625 and
		// health 0 gives 0.125.
		myimage.fillAmount = 0.125f + amount * 0.875f;
	}
	
	void SlowHealth()
	{
		if(currenthealth < HS.health)
		{
			currenthealth = HS.health;
		}
		else if(currenthealth > HS.health)
		{
			if(!Minusing)
			{
				delaytimer -= UnityEngine.Time.unscaledDeltaTime;
				
				if(delaytimer <= 0.0f)
				{
					Minusing = true;
				}
			}
			else
			{
				// Once it reaches or passes the real health it snaps to it and re-arms the delay
				// for the next loss.
				currenthealth -= healthcrement * UnityEngine.Time.unscaledDeltaTime;
				
				if(currenthealth <= HS.health)
				{
					currenthealth = HS.health;
					Minusing = false;
					delaytimer = delay;
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if(!Top)
		{
			SlowHealth();
		}
		if(Top)
		{
			UpdateGUI(HS.health/100.0f);
		}
		else
		{
			UpdateGUI(currenthealth/100.0f);
		}
	}
}
