/*
 * ResultOne starts the required Patrol component's patrol and sets its start state, and the flag
 * makes any later interaction do nothing.
 */
using UnityEngine;

[RequireComponent(typeof(Patrol))]
public class Enemy_InteractableScript : BaseInteractableObject {
    private bool startedPatrolling = false;
    // This would start the patrol on interaction

    public override void ResultOne() {
        if (!startedPatrolling) {
            startedPatrolling = true;
            GetComponent<Patrol>().GoToPatrolState();
            GetComponent<Patrol>().startState = States.Patrol1;
        }
    }
}
