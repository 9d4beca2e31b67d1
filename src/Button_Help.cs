/*
 * Shows HelpPage when ButtonScriptGUI forwards a click to activate.
 */
using UnityEngine;

public class Button_Help : MonoBehaviour {

    public GameObject HelpPage;
    void Start()
    {

    }

    public void activate()
    {
        HelpPage.SetActive(true);
    }
}
