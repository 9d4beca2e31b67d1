/*
 * Picks the camera behaviour once at Start. FPS mode enables the first-person script and disables
 * the third-person one, and any other mode does the reverse, in each case through their setEnabled
 * calls.
 */
using UnityEngine;

[RequireComponent(typeof(TPSCameraScript))]
[RequireComponent(typeof(FPSCameraScript))]
public class CameraScript : MonoBehaviour
{
    public CameraMode currentMode;
    public enum CameraMode { FPS, ThirdPerson }

    void Start()
    {
        if (currentMode == CameraMode.FPS)
        {
            this.GetComponent<FPSCameraScript>().setEnabled(true);
            this.GetComponent<TPSCameraScript>().setEnabled(false);
        }
        else
        {
            this.GetComponent<FPSCameraScript>().setEnabled(false);
            this.GetComponent<TPSCameraScript>().setEnabled(true);
        }
    }
}
