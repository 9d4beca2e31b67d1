/*
 * Destroys its object once its ParticleSystem has finished playing.
 */
using UnityEngine;

public class AutoDestroyParticleSys : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		ParticleSystem ps = GetComponent<ParticleSystem>();
		if (ps == null || !ps.IsAlive())
			Destroy(gameObject);
	}
}
