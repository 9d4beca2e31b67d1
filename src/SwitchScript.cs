/*
 * Marks a door's switch. DoorSwitchScript fetches it; nothing else is kept here.
 */
using UnityEngine;

public class SwitchScript : MonoBehaviour {
}
