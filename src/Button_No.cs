/*
 * Cancels a confirmation by hiding pageToHide and showing again the page that Button_Quit stored.
 */
using UnityEngine;

public class Button_No : MonoBehaviour {

    public GameObject pageToHide;
    private GameObject savedPage;
    void Start()
    {

    }

    /// <summary>
    /// setSavedPage must have been called before this.
    /// </summary>
    public void activate()
    {
        pageToHide.SetActive(false);
        savedPage.SetActive(true);
    }

    public void setSavedPage(GameObject page)
    {
        savedPage = page;
    }
}
