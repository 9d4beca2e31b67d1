/*
 * Health of the player, the enemies, the boss and destructibles. Starting health comes from the
 * GameMode's GameParameters by tag where the tag has one. Death is read each frame from
 * health <= 0, since LavaPit and HackSweep set health directly: the player plays the death camera
 * and respawns, an enemy leaves its ragdoll and drop and goes, the boss begins its fade, and
 * anything else is destroyed.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour {

	public int health = 100;

	// The most health can reach: 100 for the player, the starting health for the others.
	private int maxHealth;
	private bool dead = false;

	// Use this for initialization
	void Start () {
		GameObject gameMode = GameObject.Find("GameMode");
		GameParameters parames = gameMode ? gameMode.GetComponent<GameParameters>() : null;
		if (parames != null)
		{
			float start = tag == "Player" ? parames.playerHealth : (tag == "Enemy" ? parames.GunnerHealth : (tag == "EnemySwordman" ? parames.SwordmanHealth : 0.0f));
			if (start > 0.0f)
				health = (int)start;
		}
		maxHealth = tag == "Player" ? 100 : health;
	}

	public void HealthDec(float amount)
	{
		health = Mathf.Max(health - (int)amount, 0);
	}

	public void HealthInc(float amount)
	{
		health = Mathf.Min(health + (int)amount, maxHealth);
	}

	// Update is called once per frame
	void Update () {
		if (health > 0)
			return;
		if (tag == "Player")
		{
			if (GetComponent<FirstPersonShooting>().DeadCam())
			{
				GetComponent<RespawnScript>().Respawn();
				health = maxHealth;
				GameObject.Find("GUI Fade").GetComponent<Fade>().FadeOut();
			}
		}
		else if (GetComponent<BossStateMachine>() != null)
		{
			GetComponent<BossStateMachine>().beginFade = true;
		}
		else if (!dead)
		{
			dead = true;
			EnemyAnimation ani = GetComponentInChildren<EnemyAnimation>();
			if (ani != null)
			{
				ani.spawnRagDoll();
				AudioSource.PlayClipAtPoint(ani.DeadSound, transform.position);
			}
			if (GetComponent<EnemyDrop>() != null)
				GetComponent<EnemyDrop>().Drop();
			if (GetComponent<PuzzleEnemy>() != null)
				GetComponent<PuzzleEnemy>().UpdateDead();
			GainStamina();
			Destroy(gameObject);
		}
	}

	void GainStamina()
	{
		GameObject gameMode = GameObject.Find("GameMode");
		GameObject player = GameObject.Find("Player");
		if (!gameMode || !player || gameMode.GetComponent<GameParameters>() == null)
			return;
		GameParameters parames = gameMode.GetComponent<GameParameters>();
		float gain = tag == "Enemy" ? parames.GainGunnerStamina : (tag == "EnemySwordman" ? parames.GainSwordmanStamina : 0.0f);
		FirstPersonController fpc = player.GetComponent<FirstPersonController>();
		if (fpc != null)
			fpc.RunStamina = Mathf.Min(fpc.RunStamina + gain, fpc.MaxStamina);
	}
}
