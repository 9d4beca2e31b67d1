/*
 * A puzzle room: counts its enemies down as they die (PuzzleEnemy calls ReduceEnemyInRoom), and as
 * a BaseInteractableObject its first condition tells a ConditionResultScript that the room is
 * cleared.
 */
using UnityEngine;

public class PuzzleRoomManagerScript : BaseInteractableObject {

	public int EnemyInRoom;

	public void ReduceEnemyInRoom()
	{
		if (EnemyInRoom > 0)
			EnemyInRoom--;
	}

	public override bool CheckOne()
	{
		return EnemyInRoom <= 0;
	}
}
