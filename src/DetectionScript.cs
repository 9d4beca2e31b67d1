/*
 * An enemy's awareness of the player. Seeing the player (Patrol.PlayerInSight) puts it on alert,
 * and a group's call does the same through HomeOnToPlayer. An alerted enemy that loses sight of the
 * player goes to where it last saw the player, looks around there, and then gives up and returns.
 */
using UnityEngine;

public class DetectionScript : MonoBehaviour {

	public bool alerted = false;
	public float LookAroundTime = 3.0f;

	private Patrol patrol;
	private EnemyAnimation enemyAni;
	private GameObject player;
	private Vector3 lastSeen;
	private bool searching = false;
	private float lookTimer;

	// Use this for initialization
	void Start () {
		patrol = GetComponent<Patrol>();
		enemyAni = GetComponentInChildren<EnemyAnimation>();
		player = GameObject.Find("Player");
	}

	public void GoIntoAlertState()
	{
		alerted = true;
		searching = false;
		lookTimer = 0.0f;
		lastSeen = player.transform.position;
		if (enemyAni != null)
			enemyAni.enemyLook = false;
		patrol.PreventSpawnCheck();
		patrol.EnemyReact();
	}

	public void HomeOnToPlayer()
	{
		GoIntoAlertState();
	}

	// Update is called once per frame
	void Update () {
		if (patrol.PlayerInSight())
		{
			if (!alerted || searching)
				GoIntoAlertState();
			lastSeen = player.transform.position;
			return;
		}
		if (!alerted)
			return;
		if (!searching)
		{
			searching = true;
			patrol.PathfindToLastSeen(lastSeen);
		}
		else if (patrol.state == States.Survey_Surroundings)
		{
			if (enemyAni != null)
				enemyAni.enemyLook = true;
			lookTimer += Time.deltaTime;
			if (lookTimer >= LookAroundTime)
			{
				alerted = false;
				searching = false;
				lookTimer = 0.0f;
				if (enemyAni != null)
					enemyAni.enemyLook = false;
				patrol.ReturnBack();
			}
		}
	}
}
