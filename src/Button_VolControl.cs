/*
 * Raises or lowers the shared Vol on the "SavedVariable" object by 0.1 per click, keeps it within
 * 0 to 1, and shows it in volText as a two-digit percentage. Start fills in the label from the
 * current value.
 */
using UnityEngine;

public class Button_VolControl : MonoBehaviour {

    public enum VolControl{plus, minus};
    public VolControl myType;

    public GameObject volText;
	// Use this for initialization
	void Start () {

        GameObject g = GameObject.Find("SavedVariable");
        SavedVariableAcrossLevel script = g.GetComponent<SavedVariableAcrossLevel>();

        volText.GetComponent<GUIText>().text = (script.Vol * 100.0f).ToString("00");
	}

    public void activate()
    {
        GameObject g = GameObject.Find("SavedVariable");
        SavedVariableAcrossLevel script = g.GetComponent<SavedVariableAcrossLevel>();

        if (myType == VolControl.plus)
        {
            script.Vol = script.Vol + 0.1f;
        }
        else
        {
            script.Vol = script.Vol - 0.1f;
        }

        // The clamp runs after the step: 0.95 + 0.1 = 1.05 becomes 1.0 and displays "100".
        if (script.Vol >= 1.0f) script.Vol = 1.0f;
        if (script.Vol <= 0.0f) script.Vol = 0.0f;

        volText.GetComponent<GUIText>().text = (script.Vol * 100.0f).ToString("00");
    }
}
