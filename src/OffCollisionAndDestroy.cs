/*
 * Counts Timer seconds down from start, then makes the collider a trigger and counts back up to
 * half of Timer before destroying the object. With Timer at 5, that is 5 seconds solid plus 2.5
 * seconds as a trigger.
 */
using UnityEngine;

public class OffCollisionAndDestroy : MonoBehaviour {


	private float Timer = 5;
	private bool startCountdown = false;
	private bool startCountdown2 = false;
	private bool offCollider = false;
	private float offColliderTimer;

	// Use this for initialization
	void Start () {
		offColliderTimer = Timer;
		StartTimerCountdown();
	}
	// Update is called once per frame
	void Update () {
		if (offColliderTimer > 0f && startCountdown==true && startCountdown2==false)
		{
			offColliderTimer -= Time.deltaTime;
			if (offColliderTimer <= 0){
				offCollider = true;
				startCountdown2 = true;
			}
		}
		
		
		if (startCountdown2==true){
			if (offColliderTimer < Timer/2){
				offColliderTimer += Time.deltaTime;
			
			}else{
				Destroy(gameObject);
			}
		}
		if (offCollider == true){
			collider.isTrigger = true;
		}
	}
	

	public void StartTimerCountdown () {
		startCountdown = true;
	}
}
