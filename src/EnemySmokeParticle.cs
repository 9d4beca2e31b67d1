/*
 * Spawns an enemy when activated. ResultOne plays the smoke particles, instantiates EnemySpawn
 * and, for puzzle rooms, attaches a PuzzleEnemy that points at currentRoom. It then places the
 * enemy at this object's x and z at height 0 and sets its Patrol to stay and shoot.
 */
using UnityEngine;

public class EnemySmokeParticle : BaseInteractableObject {

	private ParticleSystem ps;
	[SerializeField]
	private GameObject EnemySpawn;
	[SerializeField]
	private GameObject currentRoom;
	[SerializeField]
	private bool isUsedForPuzzleRoom = true;

	void Start () {
		ps = GetComponent<ParticleSystem>();
		if (isUsedForPuzzleRoom)
		{
			
		}
	}
	
	void Update () {
	
	}

	public override void ResultOne()
	{
		ps.Play();
		GameObject enemy = (GameObject)Instantiate(EnemySpawn);
		if (isUsedForPuzzleRoom)
		{
			PuzzleEnemy pe = enemy.AddComponent<PuzzleEnemy>();
			pe.puzzleRoom = currentRoom;
		}
		enemy.transform.position = new Vector3(gameObject.transform.position.x,0.0f,gameObject.transform.position.z);
		enemy.GetComponent<Patrol>().startState = States.Stay_and_Shoot;
		enemy.GetComponent<Patrol>().EnemyReact();
		enemy.GetComponent<Patrol>().PreventSpawnCheck();
	}
}
