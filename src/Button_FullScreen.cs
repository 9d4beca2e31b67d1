/*
 * Toggles fullscreen on each click and keeps the Tick object's visibility matching
 * Screen.fullScreen, starting from the mode at Start.
 */
using UnityEngine;

public class Button_FullScreen : MonoBehaviour {

    public GameObject Tick;
    void Start()
    {
        Tick.SetActive(Screen.fullScreen);
    }

    public void activate()
    {
        Screen.fullScreen = !Screen.fullScreen;
        Tick.SetActive(Screen.fullScreen);
    }
}
