/*
 * Leaves a fading afterimage trail behind an object while the player's SlowTime flag is set. Every
 * frame Update starts SlowTrail, which waits one frame and then runs Clone for ORIGINAL objects or
 * AlphaFade for CLONE objects; NONE runs neither. Clones lose their physics and fade until
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class SlowEffectScript : MonoBehaviour
{
	public enum ObjectType
	{
		ORIGINAL,
		CLONE,
		NONE
	}

	public ObjectType objtype;
	public Material matformesh;
	private GameObject player;
	private FirstPersonController pl;
	private Shader myshader;
	private Shader TransDiff;
	private float timer;
	private float clonetimer = 0.1f;
	private bool ObjectisPrimitive;
	public float deathtimer = 2.0f;
	private Color trailcolor = new Color(1,1,1,0.25f);
	private float color_alpha_dec = 0.01f;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.Find("Player");
		pl = player.GetComponent<FirstPersonController>();
		myshader = Shader.Find("Custom/Addictive");
		TransDiff = Shader.Find("Transparent/Diffuse");
	}
	
	IEnumerator AlphaFade()
	{
		deathtimer -= Time.deltaTime;
		// Alpha starts at 0.25 and drops 0.01 per call, so a clone is destroyed after about 25
		// calls unless deathtimer reaches zero first.
		trailcolor.a -= color_alpha_dec;
		if (ObjectisPrimitive) {
			renderer.material.color = trailcolor;
			renderer.material.SetColor ("_Color", trailcolor);
		}
		if (deathtimer <= 0 || trailcolor.a <= 0)
		{
			Destroy(this.gameObject);
		}
		yield return null;
	}

	IEnumerator Clone()
	{
		timer -= Time.deltaTime;
		if (pl.SlowTime && timer <= 0)
		{
			GameObject clone = (GameObject)Instantiate(this.gameObject,this.transform.position,this.transform.rotation);
			clone.transform.localScale = 0.5f * this.transform.localScale;
			Destroy(clone.collider);
			Destroy(clone.rigidbody);
			if (clone.GetComponent("Halo") != null)
				((Behaviour)clone.GetComponent("Halo")).enabled = false;
			if (this.gameObject.tag == "Enemy")
			{

			}
			else if (this.gameObject.tag == "Bullet")
			{

			}
			else
			{
				if (clone.renderer)
				{
					clone.renderer.material.shader = myshader;
					clone.GetComponent<SlowEffectScript>().ObjectisPrimitive = true;
				}
			}
			clone.transform.localScale = this.transform.localScale;
			// Every script on the clone is disabled, then this one is re-enabled as CLONE, so the
			// copy only fades and never spawns clones of its own.
			MonoBehaviour[] scripts = clone.GetComponents<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts) {
				script.enabled = false;
			}
			SlowEffectScript ses = clone.GetComponent<SlowEffectScript>();
			ses.enabled = true;
			ses.objtype = ObjectType.CLONE;
			// Adding clonetimer spaces clones about 0.1 s apart: a timer of -0.02 becomes 0.08, so
			// the next clone waits 0.08 s more.
			timer += clonetimer;
		}
		yield return null;
	}

	IEnumerator SlowTrail()
	{
		yield return null;

		switch(objtype)
		{
		case ObjectType.ORIGINAL:
			StartCoroutine("Clone");
			break;
			
		case ObjectType.CLONE:
			StartCoroutine("AlphaFade");
			break;
			
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		StartCoroutine("SlowTrail");
	}
		
}
