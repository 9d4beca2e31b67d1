/*
 * Pickup that, when a Player-tagged object enters its trigger, restores health or run stamina by
 * amount, plays its sound at its position, pops the health scroll UI for health pickups and then
 * destroys itself.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
	public enum TypeOfCollectable
	{
		Health,
		Mana,
		NUM
	}
	
	public TypeOfCollectable type = TypeOfCollectable.NUM;
	public int amount = 20;
	public AudioClip PickupSound;
	
	private GameObject healthScroll;
	private FindChildWithMesh FCM;

	// Use this for initialization
	void Start () 
	{
		healthScroll = GameObject.Find ("Canvas/HealthScroll");
	}
	
	void OnTriggerEnter(Collider col)
	{	
		//When collide with player;
		if (col.gameObject.tag == "Player")
		{
			//Call object to increase respective health/mana
			if (type == TypeOfCollectable.Health)
			{
				// Health is only added while the object named Player still has health above zero.
				if (GameObject.Find ("Player").GetComponent<HealthScript>().health > 0)
					col.gameObject.GetComponent<HealthScript>().HealthInc(amount);
			}
			else if (type == TypeOfCollectable.Mana)
			{
				// Stamina is capped at MaxStamina: with RunStamina 90, MaxStamina 100 and amount
				// 20, the sum 110 exceeds the cap, so stamina becomes 100.
				if (col.gameObject.GetComponent<FirstPersonController>().RunStamina + amount <= col.gameObject.GetComponent<FirstPersonController>().MaxStamina)
					col.gameObject.GetComponent<FirstPersonController>().RunStamina += amount;
				else
					col.gameObject.GetComponent<FirstPersonController>().RunStamina = col.gameObject.GetComponent<FirstPersonController>().MaxStamina;
			}
			else
			{
				Debug.Log("Error Collectable: type error!");
			}
			
			//Play audio for pickup.
			AudioSource.PlayClipAtPoint(PickupSound, transform.position);
			//Pop POP~ for Health
			if (type == TypeOfCollectable.Health)
				healthScroll.GetComponent<GUIPopUpAndDown>().StartToPop();
			//Destroy the collectable.
			Destroy (this.gameObject);
		}
	}
}
