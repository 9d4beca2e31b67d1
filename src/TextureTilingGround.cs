/*
 * Sets ground texture tiling from the world X and Z scale divided by 0.25, giving four repeats per
 * unit; for example, a scale of (10,1,5) gives a tiling of (40,20).
 */
using UnityEngine;

public class TextureTilingGround : MonoBehaviour {

		float textureToMeshZ = 0.25f;

		Vector3 prevScale = Vector3.one;

		float prevTextureToMeshZ = -1f;

		// Use this for initialization
		void Start ()
    {
				prevScale = gameObject.transform.lossyScale;
				prevTextureToMeshZ = textureToMeshZ;
				UpdateTiling ();
		}

		// Update is called once per frame
		void Update ()
    {
				// Tiling is recomputed only when the world scale differs from the previous frame.
				if (gameObject.transform.lossyScale != prevScale)
        {
			UpdateTiling ();
		}
				
				prevScale = gameObject.transform.lossyScale;
				prevTextureToMeshZ = textureToMeshZ;
		}
		
		void UpdateTiling()
    {
			gameObject.renderer.material.mainTextureScale = new Vector2(gameObject.transform.lossyScale.x/textureToMeshZ, gameObject.transform.lossyScale.z/textureToMeshZ);
		}
}
