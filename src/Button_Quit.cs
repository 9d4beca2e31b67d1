/*
 * Swaps CurrentPage for ConfirmationPage and hands CurrentPage to that page's Button_No, so
 * cancelling can restore it.
 */
using UnityEngine;

public class Button_Quit : MonoBehaviour {

    public GameObject ConfirmationPage;
    public GameObject CurrentPage;

    public void activate()
    {
        CurrentPage.SetActive(false);
        ConfirmationPage.SetActive(true);
        ConfirmationPage.GetComponentInChildren<Button_No>().setSavedPage(CurrentPage);
    }
}
