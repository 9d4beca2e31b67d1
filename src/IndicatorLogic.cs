using UnityEngine;

public class IndicatorLogic : MonoBehaviour {
	public float time;
	float cd;
	// Use this for initialization
	void Start () {
		cd = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (cd > 0.0f) {
			cd -= Time.deltaTime;
		}
		else
		{
			guiTexture.enabled = false;
		}
	}

	public void ShowIndicator()
	{
		cd = time;
		guiTexture.enabled = true;
	}
}
