using UnityEngine;
public class ModelOnDamageScript : MonoBehaviour 
{
	public enum Glow_State
	{
		None,
		Damaged,
		Heal,
	}
	public bool HaveSkinMeshRender = false;
	private SkinnedMeshRenderer smr;
	public bool HaveMeshRender = false;
	private MeshRenderer mr;
	public Color Heal_color = Color.green;
	[Range(0,1)]
	public Color Damage_Color = Color.red;
	
	private Glow_State state;
	private float timer;
	[Range(0,1)]
	public float damagecolor_amount = 0.32f;
	public float healcolor_amount = 1.0f;
	public float damagetime = 0.1f;
	public float healtime = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		//Get the MeshRender:
		smr = gameObject.GetComponent<SkinnedMeshRenderer>();
		if (smr)
		{
			HaveSkinMeshRender = true;
			//For Now Only Player is green, everything else is red.
			//Might Be able to check the name of gameobject instead.
			if (transform.root.gameObject.name == "Player")
				smr.material.SetColor("_GlowColor", Heal_color );
			else
				smr.material.SetColor("_GlowColor", Damage_Color);
		}
		mr = gameObject.GetComponent<MeshRenderer>();
		if (mr)
		{
			HaveMeshRender = true;
			//For Now Only Player is green, everything else is red.
			//Might Be able to check the name of gameobject instead.
			if (transform.root.gameObject.name == "Player")
				mr.material.SetColor("_GlowColor", Heal_color);
			else
				mr.material.SetColor("_GlowColor", Damage_Color);
		}
	}
	
	public void Heal()
	{
		timer = healtime;
		state = Glow_State.Heal;
		if (HaveSkinMeshRender)
			smr.material.SetFloat("_Glow"	, healcolor_amount);
		else if (HaveMeshRender)
			mr.material.SetFloat("_Glow"	, healcolor_amount);
	}
	
	public void KenaHit()
	{
		timer = damagetime;
		state = Glow_State.Damaged;
		if (HaveSkinMeshRender)
			smr.material.SetFloat("_Glow"	, damagecolor_amount);
		else if (HaveMeshRender)
			mr.material.SetFloat("_Glow"	, damagecolor_amount);
	}
	
	void Healing()
	{
		timer -= Time.deltaTime;
		if (timer <= 0)
		{
			state = Glow_State.None;
			if (HaveSkinMeshRender)
				smr.material.SetFloat("_Glow", 0);
			else if (HaveMeshRender)
				mr.material.SetFloat("_Glow", 0);
		}
		else
		{
			if (HaveSkinMeshRender)
				smr.material.SetFloat("_Glow", timer);
			else if (HaveMeshRender)
				mr.material.SetFloat("_Glow", timer);
		}
	}
	
	void Damaged()
	{
		timer -= Time.deltaTime;
		if (timer <= 0)
		{
			state = Glow_State.None;
			if (HaveSkinMeshRender)
				smr.material.SetFloat("_Glow", 0);
			else if (HaveMeshRender)
				mr.material.SetFloat("_Glow", 0);
		}
	}
	// Update is called once per frame
	void Update () 
	{
		switch(state)
		{
		case Glow_State.None:
			break;
		case Glow_State.Damaged:
			Damaged();
			break;
		case Glow_State.Heal:
			Healing();
			break;
		}
	}
}
