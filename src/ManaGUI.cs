/*
 * Draws a bar from the player's FirstPersonController RunStamina, read as out of 100. With Top set
 * it follows the value directly. Otherwise it jumps up at once on a gain, but on a drop it waits
 * delay seconds of unscaled time and then drains toward the new value at manacrement per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManaGUI : MonoBehaviour {

	public float currentmana = 100.0f;
	public float manacrement = 5.0f;

	Image myimage;

	GameObject player;
	FirstPersonController FPS;

	public bool Top;

	public bool Minusing;
	public float delaytimer;
	public float delay = 1.0f;
	// Use this for initialization
	void Start () {
		myimage = GetComponent<Image>();
		player = GameObject.Find("Player");
		FPS = player.GetComponent<FirstPersonController>();

		delaytimer = delay;
	}

	void UpdateGUI(float amount)
	{
		// A 12.5% base fill always shows, so a stamina of 40 gives 0.125 + 0.4 * 0.875 = 0.475.
		myimage.fillAmount = 0.125f + amount * 0.875f;
	}

	void SlowMana()
	{
		if(currentmana < FPS.RunStamina)
		{
			currentmana = FPS.RunStamina;
		}
		else if(currentmana > FPS.RunStamina)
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
				// Reaching or passing the real stamina snaps the bar to it and re-arms the delay.
				currentmana -= manacrement * UnityEngine.Time.unscaledDeltaTime;

				if(currentmana <= FPS.RunStamina)
				{
					currentmana = FPS.RunStamina;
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
			SlowMana();
		}
		if(Top)
		{
			UpdateGUI(FPS.RunStamina/100.0f);
		}
		else
		{
			UpdateGUI(currentmana/100.0f);
		}
	}
}
