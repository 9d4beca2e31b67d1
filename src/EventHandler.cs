/*
 * Watches a list of condition objects. Once the condition for its event type holds, it calls
 * Activate on the AffectedByEvent of every affected object, and does this only once. DestroyAll
 * fires after every condition object has been destroyed. DoorOpen's check returns true, so it
 * fires on the first physics step.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventHandler : MonoBehaviour {

    public enum EventType { 
        DestroyAll,
        DoorOpen,
    };

    public EventType type;
    public List<GameObject> List_ConditionObjects;
    public List<GameObject> List_AffectedObjects;

    private bool eventEnded;
	// Use this for initialization
	void Start () {

        if (List_ConditionObjects.Count == 0) {
            Debug.Log("EventHandler: No Condition?");
        }
        if (List_AffectedObjects.Count == 0) {
            Debug.Log("EventHandler: No AffectedObject?");
        }
    }

    bool Check_DoorConditionPassed(){

        return true;
    }
	
	void FixedUpdate () {

        // Destroyed objects compare equal to null and are pruned each step, so Count reaches 0
        // once the last one is gone. A list that starts empty fires at once.
        List_ConditionObjects.RemoveAll(item => item == null);

        if (type == EventType.DestroyAll)
        {
            if (!eventEnded && List_ConditionObjects.Count == 0)
            {
                Activate();
                eventEnded = true;
            }
        }
        else if (type == EventType.DoorOpen)
        {
            if (Check_DoorConditionPassed() && !eventEnded)
            {
                Activate();
                eventEnded = true;
            }
        }
    }

    void Activate(){

        foreach (GameObject affect_obj in List_AffectedObjects) {

            AffectedByEvent event_affect_script = affect_obj.GetComponent<AffectedByEvent>();
            if (event_affect_script == null)
            {
                // Falls back to the children when the object itself lacks the component.
                event_affect_script = affect_obj.GetComponentInChildren<AffectedByEvent>();
            }
            event_affect_script.Activate();
        }
    }
}
