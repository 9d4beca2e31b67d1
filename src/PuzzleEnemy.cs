/*
 * UpdateDead tells the linked room's PuzzleRoomManagerScript that one fewer enemy remains in it.
 */
using UnityEngine;

public class PuzzleEnemy : MonoBehaviour {

	public GameObject puzzleRoom;

    public void UpdateDead()
    {
        puzzleRoom.GetComponent<PuzzleRoomManagerScript>().ReduceEnemyInRoom();
    }
	// Use this for initialization
	void Start () {
	  
	}
}
