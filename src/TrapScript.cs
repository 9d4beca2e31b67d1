/*
 * A trap under lockdown, tagged Trap: AffectedBySwitch calls ReleaseLockdown to end it.
 * OnEnter_LockDoor is this lockdown.
 */
using UnityEngine;

public abstract class TrapScript : MonoBehaviour {

	public abstract void ReleaseLockdown();
}
