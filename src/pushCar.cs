/*
 * Every lt seconds the body is made kinematic and eased back to its start world pose, then snapped
 * there, returned to physics, and the timer restarts.
 */
using UnityEngine;

public class pushCar : MonoBehaviour
{
	private float lifetime;
	private float dx;
	private float dy;
	private float dz;
	private float sd;
	public float lt;
	private bool moveBackToNeutral;
	private Rigidbody rb;
	private Vector3 startPos;
	private Quaternion startRot;
   
	void Start()
	{
		startPos = transform.position; 
		startRot = transform.rotation; 
		lifetime = Time.time;
		rb = GetComponent<Rigidbody> (); 
	}

	void Update()
	{ 
		if (moveBackToNeutral == true)
		{
			rb.isKinematic = true;
			// Each frame covers a fraction 2 * deltaTime of the remaining gap to the start pose.
			transform.position = Vector3.Lerp(transform.position, startPos, 2 * Time.deltaTime);
			transform.rotation = Quaternion.Lerp(transform.rotation, startRot, 2 * Time.deltaTime);
			dx = Mathf.Abs (transform.position.x - startPos.x); 
			dy = Mathf.Abs (transform.position.y - startPos.y); 
			dz = Mathf.Abs (transform.position.z - startPos.z); 
			sd = dx + dy + dz; 
			// Sum of per-axis gaps; below 0.01 the pose is snapped and physics resumes.
			if (startPos == transform.position || sd < 0.01f) {
				transform.position = startPos;
				transform.rotation = startRot;
				lifetime = Time.time; 
				moveBackToNeutral = false;
				rb.isKinematic = false;
			}
		}
		// lifetime only resets at the snap, so this stays true during the whole return.
		if (Time.time - lifetime > lt) {
			moveBackToNeutral = true; 
		}
	}

}
