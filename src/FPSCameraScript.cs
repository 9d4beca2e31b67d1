/*
 * Drives a first-person camera in LateUpdate from the movement flags of a FirstPersonController
 * found in its parents. It lowers the camera toward a crouch offset, sways it side to side and up
 * and down while running or walking, and pitches it from vertical mouse input within clamped
 * limits. Each frame the crouch step places the camera relative to FPSCameraTransform, and bobbing
 * is then translated on top of that position, so offsets never pile up across frames. Nothing runs
 * until the "GUI Fade" fade-out completes, while the player is dead or paused, or after
 * setEnabled(false). Running and walking share the same sway state, so switching between them
 * keeps the sway phase.
 */
using UnityEngine;

public class FPSCameraScript : MonoBehaviour
{
    public Transform FPSCameraTransform;

    /// <summary>
    /// Pending pitch in degrees. Mouse input is added here, and each frame only a fraction of it is
    /// applied and removed, which eases the look motion over several frames.
    /// </summary>
    private float verticalRotation = 0f;
    private float upRange = 60f;
    private float downRange = 60f;
    private float UpDownMouseSensitivity = 2f;
    private float LeftRightMouseSensitivity = 0.5f;

    private FirstPersonController FPC;
    /// <summary>
    /// Set through setEnabled. When false, LateUpdate does no camera work, and Start does not snap
    /// the camera to FPSCameraTransform if the flag is already false by then.
    /// </summary>
    private bool m_enabled = true;

    //Running
    private float runningTiltMax = 0.2f;
    /// <summary>
    /// Horizontal sway moves between -runningTiltMax and +runningTiltMax at this rate per second.
    /// With 0.2 and 0.5, each side-to-side pass takes about 0.8 s, so a full cycle takes about 1.6
    /// s.
    /// </summary>
    private float leftRightSpeed = 0.5f;
    private bool runningTiltLeft = true;
    private float runningTilt;

    private float runningTiltUpDownMax = 0.05f;
    private float upDownSpeed = 1f;
    /// <summary>
    /// Vertical dip that goes down while the sway moves away from centre and back toward zero while
    /// it returns. It can overshoot its limits by one frame's step because the check happens before
    /// the change.
    /// </summary>
    private float runningTiltUpDown;

    //Crouch
    private float crouchSpeed = 5f;
    private Vector3 crouchPosition;
    private bool crouching = false;
    /// <summary>
    /// How far, in world units, the camera sits below the anchor, from 0 to 1. At crouchSpeed 5 it
    /// ramps fully in about 0.2 s, and it is pinned on the frame after it passes a bound.
    /// </summary>
    private float crouchBuffer;

    //Walk
    private float walkingTiltUpDownMax = 0.1f;

    //Camera FOV
    public float camFOVMAX = 60f;
    public float camFOVMIN = 60f;
    public float camFOVSpeedIn;
    public float camFOVSpeedOut;
    
    //Tilt
    private float TiltBufferMax = 0.5f;
    private float TiltSpeed = 3f;
    private float TiltReturnSpeed = 2f;
    private Vector3 TiltPosition;
    private bool TiltLeft = false;
    private bool TiltRight = false;
    private float TiltBuffer;

    private float totalvertRot;

    void Start()
    {
        // Set camera position to the FPS camera position
        if (m_enabled)
        {
            transform.position = FPSCameraTransform.position;
        }
        FPC = GetComponentInParent<FirstPersonController>();
    }
    void LateUpdate()
    {
        // Both checks look objects up by name every frame, so a "GUI Fade" object with Fade and a
        // "Player" object with HealthScript and PlayerGUI must exist.
        if (!GameObject.Find("GUI Fade").GetComponent<Fade>().IsFadeOutComplete()) //check if fadeout is complete
        {
            return;
        }
        if (GameObject.Find("Player").GetComponent<HealthScript>().health <= 0 || GameObject.Find("Player").GetComponent<PlayerGUI>().GetPauseGame()) //check if player is dead or game is paused
        {
            return;
        }
        if (m_enabled)
        {
            FPSCamera();
        }
    }

    // ====================================================================
    void FPSCamera()
    {
        //Crouch
        if (FPC.CharCrouch)
        {
            crouching = true;
            if (crouchBuffer < 1)
            {
                crouchBuffer += Time.deltaTime * crouchSpeed;
            }
            else
            {
                crouchBuffer = 1;
            }
            // The offset is subtracted from world Y of the anchor, so crouching lowers the camera
            // straight down whatever its pitch.
            crouchPosition = new Vector3(FPSCameraTransform.position.x, FPSCameraTransform.position.y - crouchBuffer, FPSCameraTransform.position.z);
            transform.position = crouchPosition;
            upRange = 60f;
            downRange = 10f;
        }
        else
        {
            if (crouchBuffer > 0)
            {
                crouchBuffer -= Time.deltaTime * crouchSpeed;
            }
            else
            {
                // crouching only turns false once the buffer has fully returned to zero, not as
                // soon as the crouch flag drops.
                crouching = false;
                crouchBuffer = 0;
            }
            crouchPosition = new Vector3(FPSCameraTransform.position.x, FPSCameraTransform.position.y - crouchBuffer, FPSCameraTransform.position.z);
            transform.position = crouchPosition;
            upRange = 60f;
            downRange = 60f;
        }

        //Walking & Running Bobbing
        if (FPC.CharJump)
        {
            // Look up and down with mouse input
            verticalRotation -= Input.GetAxis("Mouse Y") * UpDownMouseSensitivity;

            // Smooth Damping
            float verticalSmooth = 0;
            // Looked up on the hierarchy root every frame, unlike FPC, which comes from the
            // nearest parent. Without it, verticalSmooth stays 0 and no pitch is applied.
            FirstPersonController rootController = transform.root.GetComponent<FirstPersonController>();

            if (rootController)
            {
                // Example: 10 pending degrees with a speedDivisor of 5 applies 2 degrees now and
                // leaves 8 for later frames.
                verticalSmooth = verticalRotation / rootController.speedDivisor;
            }

            verticalRotation -= verticalSmooth;

            transform.Rotate(verticalSmooth, 0, 0);

            //Clamp FPS view
            Quaternion rotation = transform.rotation;
            Vector3 euler = transform.rotation.eulerAngles;

            // Euler x is in the range 0..360. Between 50 and 180 means looking down past 50
            // degrees and is pinned to 50. Between 180 and 300 means looking up past 60 degrees
            // and is pinned to 300.
            if (euler.x > 50 && euler.x < 180)
            {
                euler.x = 50;
            }
            if (euler.x < 300 && euler.x > 180)
            {
                euler.x = 300;
            }

            // Rebuilds the quaternion from the clamped angles while keeping the current yaw and
            // roll.
            rotation.eulerAngles = euler;

            transform.rotation = rotation;
        }
        else
        {
            //Running HeadBobbing
            if (FPC.CharRun && !FPC.CharJump)
            {
                //UpDown Movement Change
                if ((runningTilt < 0f && runningTiltLeft) || (runningTilt > 0f && !runningTiltLeft))
                {

                    // The dip deepens only while the sway moves outward, meaning left of centre
                    // and heading left, or right of centre and heading right.
                    if (runningTiltUpDown > -runningTiltUpDownMax)
                    {
                        runningTiltUpDown -= Time.deltaTime * upDownSpeed;
                    }
                }
                else
                {
                    if (runningTiltUpDown < 0)
                    {
                        runningTiltUpDown += Time.deltaTime * upDownSpeed;
                    }
                }

                //Tilt Left and Right
                if (runningTiltLeft)
                {
                    runningTilt -= Time.deltaTime * leftRightSpeed;
                    if (runningTilt <= -runningTiltMax)//if hit max tilt value
                    {
                        runningTiltLeft = false;
                    }
                }
                else
                {
                    runningTilt += Time.deltaTime * leftRightSpeed;
                    if (runningTilt >= runningTiltMax)//if hit max tilt value
                    {
                        runningTiltLeft = true;

                    }
                }
                // Translate works in local space, so the sway follows the camera's facing.
                transform.Translate(new Vector3(runningTilt, runningTiltUpDown, 0));

            }//Walking HeadBobbing
            else if (FPC.CharMove)
            {
                //UpDown Movement Change
                float upDownSpeedWalk = 0.2f;
                if ((runningTilt < 0f && runningTiltLeft) || (runningTilt > 0f && !runningTiltLeft))
                {

                    if (runningTiltUpDown > -walkingTiltUpDownMax)
                    {
                        runningTiltUpDown -= Time.deltaTime * upDownSpeedWalk;
                    }
                }
                else
                {
                    if (runningTiltUpDown < 0)
                    {
                        runningTiltUpDown += Time.deltaTime * upDownSpeedWalk;
                    }
                }

                //Tilt Left and Right
                if (runningTiltLeft)
                {
                    runningTilt -= Time.deltaTime * leftRightSpeed;
                    if (runningTilt <= -runningTiltMax)//if hit max tilt value
                    {
                        runningTiltLeft = false;
                    }
                }
                else
                {
                    runningTilt += Time.deltaTime * leftRightSpeed;
                    if (runningTilt >= runningTiltMax)//if hit max tilt value
                    {
                        runningTiltLeft = true;

                    }
                }
                transform.Translate(new Vector3(runningTilt, runningTiltUpDown, 0));
            }
            else
            {
                // No Bobbing

                //sets tilt to 0
                runningTilt = 0;
                runningTiltUpDown = 0;
                transform.Translate(new Vector3(runningTilt, runningTiltUpDown, 0));
                runningTilt = 0;
            }

            // Look up and down with mouse input
            verticalRotation -= Input.GetAxis("Mouse Y") * UpDownMouseSensitivity;

            // Smooth Damping
            float verticalSmooth = 0;
            FirstPersonController rootController = transform.root.GetComponent<FirstPersonController>();

            if (rootController)
            {
                verticalSmooth = verticalRotation / rootController.speedDivisor;
            }

            verticalRotation -= verticalSmooth;

            transform.Rotate(verticalSmooth, 0, 0);

            //Clamp FPS view
            Quaternion rotation = transform.rotation;
            Vector3 euler = transform.rotation.eulerAngles;

            if (euler.x > 50 && euler.x < 180)
            {
                euler.x = 50;
            }
            if (euler.x < 300 && euler.x > 180)
            {
                euler.x = 300;
            }

            rotation.eulerAngles = euler;

            transform.rotation = rotation;
        }
    }

    /// <summary>
    /// CameraScript calls this at Start, and LateUpdate reads the flag every frame.
    /// </summary>
    public void setEnabled(bool en)
    {
        m_enabled = en;
    }
}
