/*
 * Lays child bolt objects out around this object at equal angles, then moves them out and back in
 * along their directions from its centre while setting their transparency. Start sets the layout
 * and fills boltarray, which includes this object's own transform. Expand pushes every bolt out to
 * maxDist. Contract pulls one numbered bolt at a time back to minDist, stepping curbolt through
 * five bolts. Reset snaps every bolt to 1.25 units out and makes it transparent white.
 */
using UnityEngine;

public class WarnSphere : MonoBehaviour
{
	public float arcwidth;
	public float boltAmount;
	
	Transform[] boltarray;

	public float minDist = 1.25f;
	public float maxDist;

	public float expansionSpeed;
	bool expand = false;

	public float offset;
	int curbolt;

	Vector4 color;
    

	// Use this for initialization
	void Start () 
	{
		curbolt = 1;
		expand = true;
		boltarray = gameObject.GetComponentsInChildren<Transform> ();

		// Angle step per bolt; for example, arcwidth 360 and boltAmount 5 give 72 degrees.
		float arc = arcwidth / boltAmount;

		// Bolts are found by the number in their name, from 1 to boltAmount, by substring match.
		for (int i = 1; i < boltAmount + 1f; ++i) {
			foreach (Transform t in boltarray) {
				if (t.name.Contains(i.ToString())){
					// This object turns one step, and the matched bolt is detached, so the bolt
					// keeps the rotation it had at that step.
					transform.Rotate(new Vector3(0,0,1), arc);
					t.transform.parent = null;
				}
			}
		}

		foreach (Transform t in boltarray) {
			t.transform.parent = transform;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		
	}

	public void Expand(float fadeOutVal)
	{
		foreach (Transform t in boltarray) {
			if (t != this.transform)
			{
				t.transform.parent = transform;
				Vector3 vec = t.transform.position - transform.position;
				vec.Normalize();
				// Moves outward by expansionSpeed units per second along the centre-to-bolt
				// direction.
				t.transform.position += vec*expansionSpeed*Time.deltaTime;

				// Clamps at maxDist and clears expand.
				if (Vector3.Distance(t.transform.position,transform.position) >= maxDist)
				{
					t.transform.position = transform.position + vec*maxDist;
					expand = false;
				}

				color = t.GetComponent<Renderer>().material.color;
				
				// Alpha is only kept from going below 0 here.
				if (fadeOutVal <= 0)
				{
					fadeOutVal = 0;
				}
				color.w = fadeOutVal;
				t.GetComponent<Renderer>().material.color = color;	

			}
		}

	}

	public void Contract(int bolt, float fadeInVal, float col)
	{

		foreach (Transform t in boltarray) {
			// Only the bolt whose name contains the given number moves.
			if (t != this.transform && t.name.Contains(bolt.ToString()))
			{

				Vector3 vec = t.transform.position - transform.position;
				vec.Normalize();

				t.transform.position -= vec*expansionSpeed*Time.deltaTime;
				
				if (Vector3.Distance(t.transform.position,transform.position) <= minDist)
				{
					t.transform.position = transform.position + vec*minDist;
					// When a bolt reaches minDist, the next bolt number becomes current; after
					// bolt 5, curbolt wraps to 1 and expand is set again.
					curbolt++;
					
					if (curbolt == 6) 
					{
						curbolt = 1;
						expand = true;
					}
				}

				color = t.GetComponent<Renderer>().material.color;
				
				// Alpha is kept within 0 to 1.
				if (fadeInVal >= 1) 
				{
					fadeInVal = 1;
				}
				if (fadeInVal <= 0)
				{
					fadeInVal = 0;
				}
				
				color.w = fadeInVal;
				// Green and blue both take col, while red is kept.
				color.y = color.z = col;
				t.GetComponent<Renderer>().material.color = color;	

			}
		}

	}

	public void Reset()
	{

		foreach (Transform t in boltarray) {

			Vector3 vec = t.transform.position - transform.position;
			vec.Normalize();
			t.transform.position = transform.position + vec*1.25f;
			t.GetComponent<Renderer>().material.color = new Vector4(1,1,1,0);
		
		}

	}
}
