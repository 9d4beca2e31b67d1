/*
 * Tracks money and the throwing-star count, and keeps the five screen icons in step with the
 * count. Each change passes the whole count to every icon's ShurikenIconGUIScript; a pickup at the
 * cap plays the icons' pop effect instead.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour {
	
	public int PlayerMoney;
	public int PlayerShurinken = 5;
	public int PlayerShurinkenMax = 5;
	
	
	GameObject shu1;
	GameObject shu2;
	GameObject shu3;
	GameObject shu4;
	GameObject shu5;
	
	// Use this for initialization
	void Start () {
		// Start resets the count to 5 whatever the inspector holds, and finds the icons by name,
		// so they must exist before any change.
		PlayerShurinken = 5;
		shu1 = GameObject.Find("ShurikenIcon1");
		shu2 = GameObject.Find("ShurikenIcon2");
		shu3 = GameObject.Find("ShurikenIcon3");
		shu4 = GameObject.Find("ShurikenIcon4");
		shu5 = GameObject.Find("ShurikenIcon5");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void DecShuriken(int amount)
	{
		PlayerShurinken -= amount;
		
		// The count never goes below zero: 1 minus 3 gives 0.
		if(PlayerShurinken <= 0)
		{
			PlayerShurinken = 0;
		}
		
		UpdateshuGUI();
	}
	
	
	void UpdateshuGUI()
	{
		ShurikenIconGUIScript SIGS = shu1.GetComponent<ShurikenIconGUIScript>();
		SIGS.UpdateShuriken(PlayerShurinken);
		
		SIGS = shu2.GetComponent<ShurikenIconGUIScript>();
		SIGS.UpdateShuriken(PlayerShurinken);
		
		SIGS = shu3.GetComponent<ShurikenIconGUIScript>();
		SIGS.UpdateShuriken(PlayerShurinken);
		
		SIGS = shu4.GetComponent<ShurikenIconGUIScript>();
		SIGS.UpdateShuriken(PlayerShurinken);
		
		SIGS = shu5.GetComponent<ShurikenIconGUIScript>();
		SIGS.UpdateShuriken(PlayerShurinken);
	}
	
	
	
	public void AddShuriken(int amount)
	{
		// Below the cap the amount is added and the count stops at the cap: 4 plus 3 gives 5
		// with a cap of 5.
		if(PlayerShurinken < PlayerShurinkenMax)
		{
			PlayerShurinken = Mathf.Min(PlayerShurinken + amount, PlayerShurinkenMax);
			UpdateshuGUI();
		}
		else
		{
			ShurikenIconGUIScript SIGS = shu1.GetComponent<ShurikenIconGUIScript>();
			SIGS.playPopEffect();
			SIGS = shu2.GetComponent<ShurikenIconGUIScript>();
			SIGS.playPopEffect();
			SIGS = shu3.GetComponent<ShurikenIconGUIScript>();
			SIGS.playPopEffect();
			SIGS = shu4.GetComponent<ShurikenIconGUIScript>();
			SIGS.playPopEffect();
			SIGS = shu5.GetComponent<ShurikenIconGUIScript>();
			SIGS.playPopEffect();
		}
	}
	
	
	
}
