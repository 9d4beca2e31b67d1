/*
 * Sends hits and heals to every renderer under this object: Start adds ModelOnDamageScript to each
 * skinned and plain mesh renderer, and FindChildAndDamage calls Heal or KenaHit on all of them.
 * Any type other than Heal counts as damage, and Sword also calls the player animation's playSpeed
 * with 0.1 and 0.4.
 */
using UnityEngine;

public class FindChildWithMesh : MonoBehaviour {
    public enum DamageType {
        Sword = 0,
        Bullet = 1,
        Heal = 2,
        NULL = 3
    }
    private SkinnedMeshRenderer[] mySMR;
    private MeshRenderer[] myMR;
    private GameObject Player;
	// Use this for initialization
	void Start () {
        FindChildAndAddScripts();
        Player = GameObject.Find("Player");
	}

    public void FindChildAndDamage(DamageType type) {
        // Go to healing function if set
        if (type == DamageType.Heal) {
            foreach (SkinnedMeshRenderer child in mySMR) {
                ModelOnDamageScript child_OnDamage = child.gameObject.GetComponent<ModelOnDamageScript>();
                child_OnDamage.Heal();
            }
            foreach (MeshRenderer child in myMR) {
                ModelOnDamageScript child_OnDamage = child.gameObject.GetComponent<ModelOnDamageScript>();
                child_OnDamage.Heal();
            }

        // Else do this
        } else {
            foreach (SkinnedMeshRenderer child in mySMR) {
                ModelOnDamageScript child_OnDamage = child.gameObject.GetComponent<ModelOnDamageScript>();
                child_OnDamage.KenaHit();
            }
            foreach (MeshRenderer child in myMR) {
                ModelOnDamageScript child_OnDamage = child.gameObject.GetComponent<ModelOnDamageScript>();
                child_OnDamage.KenaHit();
            }
            if (type == DamageType.Sword) {
                Player.GetComponentInChildren<PlayerAnimation>().playSpeed(0.1f, 0.4f);
            }
        }
    }

    private void FindChildAndAddScripts() {
        // GetComponentsInChildren also includes this object's own renderer, and the arrays are
        // cached here, so renderers added later get no script and no hits; FindChildAndDamage
        // needs Start to have run first.
        mySMR = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        myMR = gameObject.GetComponentsInChildren<MeshRenderer>();

        foreach (SkinnedMeshRenderer child in mySMR) {
            child.gameObject.AddComponent("ModelOnDamageScript");
        }
        foreach (MeshRenderer child in myMR) {
            child.gameObject.AddComponent("ModelOnDamageScript");
        }
    }

	void Update () {
	
	}
}
