/*
 * Makes this object's Transparent/Specular material half transparent while the player runs and
 * restores its original color otherwise. The setA and setB flags make sure each color is written
 * once per change rather than every frame.
 */
using UnityEngine;

public class JapaneseScreenScript : MonoBehaviour {

	GameObject player;
	FirstPersonController fpc;
	Material mat;
	bool setA = false;
	bool setB = false;
	Color defaultColor;
	void Start()
	{
		fpc = GameObject.Find("Player").GetComponent<FirstPersonController>();
		Renderer[] rend = GetComponents<Renderer>();
		foreach (Renderer r in rend)
		{
			Material[] mats = r.materials;
			foreach (Material m in mats)
			{
				if (m.shader.name == "Transparent/Specular")
				{
					// If several materials match, the last one found is used.
					mat = m;
				}
			}
		}
		defaultColor = mat.GetColor ("_Color");
		setA = false;
		setB = false;
	}
	// Update is called once per frame
	void Update () {
		if (fpc.CharRun){
			//transparent!
			setB = false;
			if (!setA){
				mat.SetColor("_Color", new Color(defaultColor.r,defaultColor.g,defaultColor.b,0.5f));
				setA = true;
			}
		}else{
			setA = false;
			if (!setB){
				mat.SetColor("_Color", defaultColor);
				setB = true;
			}
		}
	}
}
