using UnityEngine;

public class CanvasUI : MonoBehaviour {
    Canvas mycan;
	// Use this for initialization
	void Start () {
        mycan = GetComponent<Canvas>();
	}

    public void ChangeCamera(Camera cam){
        mycan.worldCamera = cam;
    }

    public void ChangeDist(float temp)
    {
        mycan.planeDistance = temp;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
