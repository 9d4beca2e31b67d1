/*
 * Shows CreditPage when ButtonScriptGUI forwards a click to activate.
 */
using UnityEngine;

public class Button_Credits : MonoBehaviour {

    public GameObject CreditPage;

    void Start()
    {

    }

    public void activate()
    {
        CreditPage.SetActive(true);
    }
}
