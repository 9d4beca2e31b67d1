/*
 * Holds tuning values for the player and both enemy kinds; in Start, each final value is its base
 * value times its modifier. The final fields keep their inspector values until this Start has run.
 */
using UnityEngine;

public class GameParameters : MonoBehaviour {
	
	
	public float playerBaseHealth;
	public float playerBaseDamage;
	public float GunnerBaseHealth;
	public float GunnerBaseDamage;
	public float SwordmanBaseHealth;
	public float SwordmanBaseDamage;
	public float playerHealth;
	public float playerDamage;
	public float GunnerHealth;
	public float GunnerDamage;
	public float SwordmanHealth;
	public float SwordmanDamage;
	public float GainGunnerStamina;
	public float GainSwordmanStamina;
	
	
	
	public float PlayerHealthMod = 1.0f ;
	public float PlayerDamageMod = 1.0f;
	public float GunnerHealthMod = 1.0f ;
	public float GunnerDamageMod = 1.0f ;
	public float SwordmanHealthMod = 1.0f ;
	public float SwordmanDamageMod = 1.0f ;
	
	public float GunnerDeflectDamage = 1;
	
	
	
	// Use this for initialization
	void Start () {
		
		// parameters set
		playerHealth = playerBaseHealth * PlayerHealthMod;
		playerDamage = playerBaseDamage * PlayerDamageMod;
		GunnerHealth = GunnerBaseHealth * GunnerHealthMod;
		GunnerDamage = GunnerBaseDamage * GunnerDamageMod;
		// Replaces the inspector value with half the final gunner damage: base 10 with modifier
		// 1.5 gives damage 15 and deflect damage 7.5.
		GunnerDeflectDamage = GunnerDamage / 2;
		SwordmanHealth = SwordmanBaseHealth * SwordmanHealthMod;
		SwordmanDamage = SwordmanBaseDamage * SwordmanDamageMod;
		
		
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
