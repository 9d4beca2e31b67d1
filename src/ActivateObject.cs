using UnityEngine;

public class ActivateObject : MonoBehaviour {
	
	public GameObject affectedObject;
	public bool activated;

	private string textToDisplay = "Press E to Activate";

	// Use this for initialization
	void Start () {
		activated = false;
	}
	
	public bool getActivated()
	{
		return activated;
	}

	public void resetActivate()
	{
		activated = false;
	}

	public void DisplayActivateText()
	{
		GameObject guiText = GameObject.Find("GUI ActivateObject Text");
		NotificationText text = guiText.GetComponent<NotificationText>();
		text.DisplayText(textToDisplay);
	}

	public void UpdateAffectedObject()
	{
		if (affectedObject.tag == "Door")
		{
			DoorScript door = affectedObject.GetComponent<DoorScript>();
			door.Activated();
			//hacky turn off cos reset so the player is not updating.
			activated = false;
		}
		if (affectedObject.GetComponent<AssassinTarget>() != null)
		{
			affectedObject.GetComponent<AssassinTarget>().Activated();
			//hacky turn off cos reset so the player is not updating.
			activated = false;
		}
		if (affectedObject.GetComponent<AffectedBySwitch>() != null)
		{
			affectedObject.GetComponent<AffectedBySwitch>().activate();
			//hacky turn off cos reset so the player is not updating.
			activated = false;
		}
	}
}
