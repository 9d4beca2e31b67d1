/*
 * Animates a material glow on an object that has a HealthScript. Each frame, Update either pulses
 * the _Glow value between glow_min and glow_max, or, after KenaHit, holds Damage_Color for
 * damagetime seconds before going back to the pulse. KenaHit, Damaged and Update share the timer
 * and state fields.
 */
using UnityEngine;

public class DestructableScript : MonoBehaviour {

	private HealthScript hs;
	private MeshRenderer mr;
	
	[Range(0.0f,1.0f)]
	public float glow_min = 0.0f;
	[Range(0.0f,1.0f)]
	public float glow_max = 0.4f;
	[Range(0.0f,1.0f)]
	public float glow_inc = 0.01f;
	
	private bool GlowUp = true;
	private Color Glow_Color = Color.black;
	
	public Color Damage_Color = Color.red;
	[Range(0.0f,1.0f)]
	public float damagecolor_amount = 0.12f;
	
	private float glow_amount = 0.0f;
	
	public AudioClip Hit;
	
	private float timer;
	public float damagetime = 0.1f;
	
	private Destruct_State state;
		
	public enum Destruct_State
	{
		Glow,
		Hit
	}
	
	// Use this for initialization
	void Start () {
		hs = GetComponent<HealthScript>();
		mr = GetComponent<MeshRenderer>();
		glow_amount = glow_min;
		mr.material.SetColor("_GlowColor",Glow_Color);
	}
	
	/// <summary>
	/// Steps glow_amount by glow_inc once per frame and turns around at either bound, clamping to
	/// it. For example, starting at 0.0 and rising by 0.01, it reaches 0.4 after 40 frames and then
	/// falls.
	/// </summary>
	void Glow(){
		if (GlowUp)
		{
			glow_amount += glow_inc;
			if( glow_amount >= glow_max)
			{
				GlowUp = false;
				glow_amount = glow_max;
			}
		}else{
			glow_amount -= glow_inc;
			if(glow_amount <= glow_min)
				{
				GlowUp = true;
				glow_amount = glow_min;
			}
		}
		mr.material.SetFloat("_Glow",glow_amount);
	}
	
	public void KenaHit(){
		timer = damagetime;
		state = Destruct_State.Hit;
		AudioSource.PlayClipAtPoint(Hit, transform.position,0.5f);
		mr.material.SetFloat("_Glow",damagecolor_amount);
		mr.material.SetColor("_GlowColor",Damage_Color);
	}
	
	void Damaged(){
		mr.material.SetFloat("_Glow",damagecolor_amount);
		timer-=Time.deltaTime;
		if (timer <= 0){
			mr.material.SetColor("_GlowColor",Glow_Color);
			state = Destruct_State.Glow;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Without a HealthScript the material is never animated, not even after KenaHit.
		if(hs != null){
			
			switch (state)
			{
			case Destruct_State.Glow:
				Glow();
				break;
			case Destruct_State.Hit:
				Damaged();
				break;			
			}
		}
	}
}
