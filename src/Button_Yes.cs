/*
 * A click loads the level one build index below the currently loaded level.
 */
using UnityEngine;

public class Button_Yes : MonoBehaviour {

    public string nextLevelName = "";

    public void activate()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }
}
