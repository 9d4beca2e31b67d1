/*
 * Unlocks the cursor at Start; a click reloads the currently loaded level.
 */
using UnityEngine;

public class Button_Restart : MonoBehaviour {

    void Start()
    {
        Screen.lockCursor = false;
    }

    public void activate()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
