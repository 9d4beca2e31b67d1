/*
 * Interacting runs ResultOne, which deactivates the assigned obj.
 */
using UnityEngine;

public class HideObjectWhenActivated : BaseInteractableObject {

	public GameObject obj;

	public override void ResultOne(){
		obj.SetActive(false);
	}
}
