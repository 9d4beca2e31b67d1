/*
 * Bobs the object by heightAmt around its start height on a sine wave. It uses unscaled time, so
 * it keeps moving even when Time.timeScale is zero.
 */
using UnityEngine;

public class ItemUpAndDown : MonoBehaviour {

	public float speed = 2.0f;
	public float heightAmt = 0.2f;
	private float angle = 0f;
	Vector3 basePos;
	void Start()
	{
		basePos = transform.position;
		angle += Mathf.Deg2Rad * Random.Range (0f, 90f);
	}
	void Update () {
		angle+= speed * Time.unscaledDeltaTime;
		transform.position = basePos + Vector3.up * Mathf.Sin (angle) * heightAmt;

	}
}
