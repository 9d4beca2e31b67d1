/*
 * Sets texture tiling from the object's world Y and Z scale at start and whenever that scale
 * changes; for example, a scale of (1,4,2) gives a tiling of (4,2).
 */
using UnityEngine;

public class TextureTiling : MonoBehaviour {
		
		Vector3 prevScale = Vector3.one;

		// Use this for initialization
		void Start () {
				prevScale = gameObject.transform.lossyScale;
				UpdateTiling();
		}
	
		// Update is called once per frame
		void Update () {
				if (gameObject.transform.lossyScale != prevScale) {
			UpdateTiling();
				}
				
				prevScale = gameObject.transform.lossyScale;
		}
		
		void UpdateTiling()
		{
			gameObject.renderer.material.mainTextureScale = new Vector2(gameObject.transform.lossyScale.y, gameObject.transform.lossyScale.z);
		}
}
