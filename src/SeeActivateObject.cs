/*
 * Lets the player activate nearby objects they look at. A sphere trigger follows PlayerObject each
 * frame. While an InteractableObject collider is inside, a short ray from the main camera looks
 * for one; if found, the object shows a prompt, is highlighted and is activated when the Activate
 * button is released.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]

public class SeeActivateObject : MonoBehaviour {
	
	public GameObject PlayerObject;
	
	public LayerMask layermask;
	
	float sightRadius;
	
	GameObject GUI_ActivateText;
	
	bool rayCheck;
	bool inputCheck;
	
	
	// Use this for initialization
	void Start () {
		GUI_ActivateText = GameObject.Find("Notification Text");
		// Ray reach is the trigger radius plus 0.5: a radius of 2 gives 2.5.
		sightRadius = GetComponent<SphereCollider>().radius + 0.5f;
	}
		
	// Update is called once per frame
	void Update ()
	{
		transform.position = PlayerObject.transform.position;
		
		
		if (rayCheck)
		{
			StartRayCasting();
		}
	}
	
	void LateUpdate ()
	{
	}
	
	
	void OnTriggerEnter(Collider col)
	{
		if(col.GetComponent<InteractableObject>())
		{
			rayCheck = true;
		}
	}
	
	void OnTriggerStay(Collider col)
	{
		if(col.GetComponent<InteractableObject>())
		{
			rayCheck = true;
		}
	}
	
	
	void OnTriggerExit(Collider col)
	{	
		if(col.GetComponent<InteractableObject>())
		{
			// Leaving clears the flag even if another interactable is still inside, but
			// OnTriggerStay sets it again on the next physics step.
			rayCheck = false;
		}
	}
	
	void StartRayCasting()
	{	
		RaycastHit hit;
		
		
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, sightRadius, (int)layermask)) 
		{		
			Debug.DrawLine(Camera.main.transform.position,hit.point, Color.white);
			
			if(hit.transform.GetComponent<InteractableObject>() || hit.transform.GetComponentInParent<InteractableObject>() || hit.transform.GetComponentInChildren<InteractableObject>())
			{
				InteractableObject key;
				
				// Lookup order is the hit object, then its children, then its parents.
				if(hit.transform.GetComponent<InteractableObject>())
				{
					key = hit.transform.GetComponent<InteractableObject>();
				}
				else if(hit.transform.GetComponentInChildren<InteractableObject>())
				{
					key = hit.transform.GetComponentInChildren<InteractableObject>();
				}
				else
				{
					key = hit.transform.GetComponentInParent<InteractableObject>();
				}
				
				if (key.getWordVisible())
				{
					GUI_ActivateText.GetComponent<NotificationText>().DisplayText("Press E to Activate");
				}
				
				key.Highlight();
				
				if(Input.GetButtonUp("Activate"))
				{
					key.SetActivated();
				}
			}
			
			
		}
		
		
	}
}
