using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleEffect_FollowPlayerUntilDead : MonoBehaviour {

	public float yOffset = -1.2f;

	private GameObject player;
	ParticleSystem ps;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
		ps = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		if (ps.IsAlive()){
			transform.position = player.transform.position + Vector3.up * yOffset;
		}else
		{
			Destroy(gameObject);
		}
	}
}
