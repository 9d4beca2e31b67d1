using UnityEngine;

public class CollectibleGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        guiText.text = GameObject.Find("Player").GetComponent<PlayerStats>().PlayerMoney + "/6 Gold";
	}
}
