/*
 * Freezes an object for a time and shows a rotating-star indicator above it. Start spawns the
 * hidden indicator and disables this component if the indicator lacks RotatingStarScript. Stun()
 * records the stun with LevelLogic and Disable turns off the object's scripts; Update counts the
 * timer down and Enable restores them.
 */
using UnityEngine;

public class StunnedScript : MonoBehaviour {

	public bool Stunned;
	public GameObject stuntext;
	private GameObject stunobj;
	private RotatingStarScript rs;
	private LevelLogic lvl;

	public float stunduration = 1.5f;
	private float stuntimer = 0.1f;
	public Vector3 offsettext = new Vector3(0,2,0);

	// Use this for initialization
	void Start () {
		lvl = GameObject.Find("GameMode").GetComponent<LevelLogic>();
		stunobj = (GameObject)Instantiate(stuntext, transform.position+offsettext, transform.rotation);
		stunobj.renderer.enabled = false;
		rs = stunobj.GetComponent<RotatingStarScript>();
		if (rs == null)
		{
			this.enabled = false;
		}
	}

	/// <summary>
	/// Sets only the timer and flag; unlike Stun(), it neither disables scripts nor shows the
	/// indicator.
	/// </summary>
	public void Stun(float stuntime)
	{
		stuntimer = stuntime;
		Stunned = true;

	}

	void Disable()
	{
		stunobj.transform.position = gameObject.transform.position+offsettext;
		rs.Enable();
		stunobj.renderer.enabled = true;
		MonoBehaviour[] disablelist = gameObject.GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour script in disablelist) {
			script.enabled = false;
		}
		// A few components are re-enabled, including this one, so Update can still end the stun.
		EnemyAnimation ea = gameObject.GetComponent<EnemyAnimation>();
		if (ea)
			ea.enabled = true;
		HealthScript hs = gameObject.GetComponent<HealthScript>();
		if(hs)
			hs.enabled = true;
		FindChildWithMesh fcm = gameObject.GetComponent<FindChildWithMesh>();
		if (fcm)
			fcm.enabled = true;
		if (gameObject.tag == "Shield")
		{
			collider.isTrigger = true;
		}
		this.enabled = true;

		if (gameObject.rigidbody) {
						gameObject.rigidbody.isKinematic = true;
				}
	}

	void Enable()
	{
		// Every MonoBehaviour is enabled, including any that were already off before the stun.
		MonoBehaviour[] enablelist = gameObject.GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour script in enablelist) {
			script.enabled = true;
		}
		stunobj.renderer.enabled = false;
		
		if (gameObject.rigidbody) {
			gameObject.rigidbody.isKinematic = false;
		}
		rs.Disable();
	}

	public void Stun()
	{
		lvl.AddStun();
		stuntimer = stunduration;
		Stunned = true;
		stunobj.renderer.enabled = true;
		Disable ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (Stunned)
		{
			stuntimer -= Time.deltaTime;
			stunobj.transform.position = transform.position+offsettext;
			EnemyAnimation ea = GetComponent<EnemyAnimation>();
			if (ea)
				ea.enemyStun = true;
			// With a stunduration of 1.5, the object stays stunned until 1.5 s of scaled time have
			// passed.
			if (stuntimer < 0)
			{
				Stunned = false;
				Enable();
				if (ea)
					ea.enemyStun = false;
			}
		}
	}

	void OnDestroy()
	{
		Destroy (stunobj);
	}
}
