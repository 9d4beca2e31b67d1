/*
 * Shows OptionPage when ButtonScriptGUI forwards a click to activate.
 */
using UnityEngine;

public class Button_Option : MonoBehaviour {

    public GameObject OptionPage;
    void Start()
    {

    }

    public void activate()
    {
        OptionPage.SetActive(true);
    }
}
