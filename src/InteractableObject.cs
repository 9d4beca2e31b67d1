/*
 * Shows highlighting by changing outline and tint colors on child renderers, and passes activation
 * on to ConditionResultScript. Highlight sets a one-shot flag: the next Update paints white
 * outlines and a lighter tint. The Update after that restores black outlines and grey, unless
 * Highlight was called again in between. Renderers using the two listed particle or transparent
 * shaders are left untouched.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour {

	private bool txtVis = true;
	float glowamt = 0.01f;
	
	Color c_default = Color.grey;
	Color c_highlight = new Color(0.3f,0.3f,0.3f,1.0f);

	bool set = false;
	bool changeWhite = false;
	Renderer[] all_mat;
	// Use this for initialization
	void Start () {
			all_mat = GetComponentsInChildren<Renderer>();
			foreach (Renderer m in all_mat)
			{
				if (m.material.shader.name == "Particles/Alpha Blended Premultiply"|| m.material.shader.name == "Unlit/Transparent"){
					continue;
				}
				
			}
	}

	public void SetActivated () {
		GetComponent<ConditionResultScript>().InteractCheckConditions();
	}
	// Update is called once per frame
	void Update () {
		if (changeWhite)
		{
			foreach (Renderer m in all_mat)
			{
				if (m.material.shader.name == "Particles/Alpha Blended Premultiply"|| m.material.shader.name == "Unlit/Transparent"){
					continue;
				}
				m.material.SetColor("_OutlineColor", Color.white);
				// Only textured materials get the _Color tint; untextured ones change only their
				// outline.
				if (m.material.GetTexture("_MainTex") != null)
				{
					m.material.SetColor("_Color", c_highlight);
				}
				
				
			}
			changeWhite = false;
		}

		else if (!set){
			//default settings
			foreach (Renderer m in all_mat)
			{
				if (m.material.shader.name == "Particles/Alpha Blended Premultiply"|| m.material.shader.name == "Unlit/Transparent"){
					continue;
				}
				m.material.SetColor("_OutlineColor", Color.black);
				if (m.material.GetTexture("_MainTex") != null)
				{
					m.material.SetColor("_Color", c_default);
				}
				
			}
			set = true;
		}
	}
	public void Highlight(){
		changeWhite = true;
		set = false;
	}
	public void setWordVisible(bool vis)
	{
		// The value is only stored here; LevelSwitchObject toggles it through its ResultThree and
		// ResultFour.
		txtVis = vis;
	}
	public bool getWordVisible()
	{
		return txtVis;
	}
}
