/*
 * A tutorial object that holds back the sword. Start puts the sword's PlayerAnimation in tutorial
 * mode; CheckOne stays true until ResultOne runs, and ResultOne gives the sword and ends tutorial
 * mode.
 */
using UnityEngine;

public class TutorialRHHand : BaseInteractableObject {
	
	public GameObject sword;
	
	private bool haveSword;
	
	private PlayerAnimation pa_script;
	
	// Use this for initialization
	void Start ()
	{
		haveSword = false;
		pa_script = sword.GetComponent<PlayerAnimation>();
		pa_script.OnOffTutorial(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public override bool CheckOne ()
	{
		return !haveSword;
	}
	public override void ResultOne ()
	{
		haveSword = true;
		pa_script.tutorialMode = false;
		pa_script.OnOffTutorial(false);
	}
}
