/*
 * Editor-configured rule table: each Condition_Result pairs conditions, read through the numbered
 * Check methods of a BaseInteractableObject, with results run through its numbered Result methods.
 * The update list is evaluated every frame, and the interact list only when
 * InteractCheckConditions is called. Within a group every condition must hold; groups are tried in
 * order and only the first satisfied group fires. The text fields are editor notes: How_to_use is
 * reset on each validation, and commentText can be copied to and from a private field through its
 * context menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConditionResultScript : MonoBehaviour {

	[HeaderAttribute("Right Click on comment Text to save and load. Select other tab to refresh.")]
	[ContextMenuItem ("Save", "saveText")]
	[ContextMenuItem ("Load", "loadText")]
	[TextAreaAttribute(10,10)]
	public string commentText = string.Empty;
	private string savedCommentText = string.Empty;

	[TextAreaAttribute(10,10)]	
    [Header("No Point Editing")]
    public string How_to_use = "interact_Condition_Result will be checked when player interacts. \nupdate_Condition_Result will be checked on every update. \nDoor: \nCondition  1) isOpen? 2) isClosed?\nResult 1) Open 2) Close\nSwitch: \nCondition 1) isRed? 2) isGreen?\nResult 1) Red 2) Green";
	private string resetText = "interact_Condition_Result will be checked when player interacts. \nupdate_Condition_Result will be checked on every update. \nDoor: \nCondition  1) isOpen? 2) isClosed?\nResult 1) Open 2) Close\nSwitch: \nCondition 1) isRed? 2) isGreen?\nResult 1) Red 2) Green";

	/// <summary>
	/// status selects which Check method to query, 1 through 10; any other value queries nothing.
	/// </summary>
	[System.Serializable]
	public struct Condition
	{
		public GameObject obj;
		public int status;
	}

	/// <summary>
	/// action selects which Result method to call, 1 through 10; other values and a null obj call
	/// nothing.
	/// </summary>
	[System.Serializable]
	public struct Result
	{
		public GameObject obj;
		public int action;
	}

	[System.Serializable]
	public struct Condition_Result
	{
		public List<ConditionResultScript.Condition> conditions;
		public List<ConditionResultScript.Result> results;
	}

	public List<Condition_Result> interact_Condition_Result;

	public List<Condition_Result> update_Condition_Result;


	// Use this for initialization
	void Start () 
	{
		foreach (Condition_Result cr in interact_Condition_Result)
		{
			foreach (Condition c in cr.conditions)
			{
			}
			foreach (Result r in cr.results)
			{
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckConditions(update_Condition_Result);
	}

	public void InteractCheckConditions()
	{
		CheckConditions(interact_Condition_Result);
	}

	/// <summary>
	/// Example: with groups [A status 1, B status 2] then [C status 1], if A.CheckOne is true but
	/// B.CheckTwo is false, the first group is abandoned; if C.CheckOne is then true, only C's
	/// group results run.
	/// </summary>
	private void CheckConditions(List<Condition_Result> list)
	{
		// isFound is shared across groups, but it is false on entering any group because a true
		// value ends the loop, so a group with no conditions never fires.
		bool isFound = false;
		foreach (Condition_Result cr in list)
		{
			foreach (Condition c in cr.conditions)
			{
				// A null obj or an out-of-range status leaves isFound at the previous condition's
				// outcome, which is false when it is the group's first condition.
				if (c.obj)
				{
					if (c.status == 1)
					{
						isFound = c.obj.GetComponent<BaseInteractableObject>().CheckOne();
					}
					else if (c.status == 2)
					{
						isFound = c.obj.GetComponent<BaseInteractableObject>().CheckTwo();
					}
					else if (c.status == 3)
					{
						isFound = c.obj.GetComponent<BaseInteractableObject>().CheckThree();
					}
					else if (c.status == 4)
					{
						isFound = c.obj.GetComponent<BaseInteractableObject>().CheckFour();
					}
					else if (c.status == 5)
					{
						isFound = c.obj.GetComponent<BaseInteractableObject>().CheckFive();
					}
					else if (c.status == 6)
					{
						isFound = c.obj.GetComponent<BaseInteractableObject>().CheckSix();
					}
					else if (c.status == 7)
					{
						isFound = c.obj.GetComponent<BaseInteractableObject>().CheckSeven();
					}
					else if (c.status == 8)
					{
						isFound = c.obj.GetComponent<BaseInteractableObject>().CheckEight();
					}
					else if (c.status == 9)
					{
						isFound = c.obj.GetComponent<BaseInteractableObject>().CheckNine();
					}
					else if (c.status == 10)
					{
						isFound = c.obj.GetComponent<BaseInteractableObject>().CheckTen();
					}
					else
					{}
				}
				if (!isFound)
				{
					break;
				}
			}//end of foreach condition
			
			if (isFound)
			{
				ActivateAllResult(cr.results);
				break;
			}
		}//End of foreach condition results
	}

	private void ActivateAllResult(List<Result> results)
	{
		foreach (Result r in results)
		{
			if (r.obj)
			{
				if (r.action == 1)
				{
					r.obj.GetComponent<BaseInteractableObject>().ResultOne();
				}
				else if (r.action == 2)
				{
					r.obj.GetComponent<BaseInteractableObject>().ResultTwo();
				}
				else if (r.action == 3)
				{
					r.obj.GetComponent<BaseInteractableObject>().ResultThree();
				}
				else if (r.action == 4)
				{
					r.obj.GetComponent<BaseInteractableObject>().ResultFour();
				}
				else if (r.action == 5)
				{
					r.obj.GetComponent<BaseInteractableObject>().ResultFive();
				}
				else if (r.action == 6)
				{
					r.obj.GetComponent<BaseInteractableObject>().ResultSix();
				}
				else if (r.action == 7)
				{
					r.obj.GetComponent<BaseInteractableObject>().ResultSeven();
				}
				else if (r.action == 8)
				{
					r.obj.GetComponent<BaseInteractableObject>().ResultEight();
				}
				else if (r.action == 9)
				{
					r.obj.GetComponent<BaseInteractableObject>().ResultNine();
				}
				else if (r.action == 10)
				{
					r.obj.GetComponent<BaseInteractableObject>().ResultTen();
				}
				else
				{}
			}
		}
	}

	/// <summary>
	/// Runs on inspector edits, so any change to How_to_use is overwritten with resetText.
	/// </summary>
	void OnValidate()
	{
		How_to_use = resetText;
	}

	private void saveText()
	{
		savedCommentText = commentText;
	}

	private void loadText()
	{
		commentText = savedCommentText;
	}
}
