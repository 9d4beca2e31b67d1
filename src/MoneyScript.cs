/*
 * A pickup for the Player-tagged object. On entry it plays a sound, increments
 * PlayerStats.PlayerMoney, tells the GameMode object's LevelLogic to add gold, destroys itself and
 * spawns particleEffect where it was.
 */
using UnityEngine;

public class MoneyScript : MonoBehaviour {
	public AudioClip MoneySound;
	private LevelLogic lvl;
	[SerializeField]
	private GameObject particleEffect;
	
	void Start () {
		lvl = GameObject.Find ("GameMode").GetComponent<LevelLogic>();
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			AudioSource.PlayClipAtPoint(MoneySound,transform.position);
			col.gameObject.GetComponent<PlayerStats>().PlayerMoney++;
			lvl.AddGold();
			Destroy(this.gameObject);
			Instantiate (particleEffect,transform.position,transform.rotation);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
