/*
 * Hides pageToHide when ButtonScriptGUI forwards a click to activate.
 */
using UnityEngine;

public class Button_Back : MonoBehaviour {

    public GameObject pageToHide;

    void Start()
    {

    }

    public void activate(){
        pageToHide.SetActive(false);
    }
}
