/*
 * Plays the particle system cached in Start, then spawns a copy of the gold object at this
 * object's position.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldSpawner : BaseInteractableObject
{
    ParticleSystem ps;

    [SerializeField] private GameObject goldSpawn;



    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    public override void ResultOne()
    {
        // ps is only set in Start, so ResultOne needs Start to have run first.
        ps.Play();
        GameObject effect = (GameObject)Instantiate(goldSpawn);
        // Instantiate keeps the prefab's own position, so the copy is moved here.
        effect.transform.position = gameObject.transform.position;
    }


}
