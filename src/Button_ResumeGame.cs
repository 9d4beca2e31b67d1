/*
 * Resumes play through the player's PlayerGUI and hides the object named "PauseMenu".
 */
using UnityEngine;

public class Button_ResumeGame : MonoBehaviour {

   public void activate()
   {
       GameObject.Find("Player").GetComponent<PlayerGUI>().UnPauseGame();
       GameObject.Find("PauseMenu").SetActive(false);
   }
}
