/*
 * Keeps the camera on a third-person anchor, but only after setEnabled(true); the default
 * m_enabled is false, so Start's initial snap normally does nothing.
 */
using UnityEngine;

public class TPSCameraScript : MonoBehaviour {
    private bool m_enabled;

    public Transform TPSCameraTransform;
    public Transform LookAtTransform;
    public GameObject parent;
    public float spd = 1;
    private Vector3 destination = Vector3.zero;

    void Start() {
        if (m_enabled) {
            transform.position = TPSCameraTransform.position;
        }
    }

	void LateUpdate () {
        if (m_enabled) {
            transform.position = Vector3.Lerp(transform.position, destination, spd * parent.GetComponent<FirstPersonController>().CharacterDelta);
            ThirdPersonCamera();
        }
	}

    void ThirdPersonCamera() {
        // This assignment overrides the Lerp in LateUpdate, so each frame the camera ends up
        // exactly at TPSCameraTransform and looks at LookAtTransform.
        transform.position = TPSCameraTransform.position;
        transform.LookAt(LookAtTransform.transform.position);
    }

    public void setEnabled(bool en) {
        m_enabled = en;
    }

}
