/*
 * Returns this physics ball to its starting pose when it falls below local y -1 or after 17
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gearBall : MonoBehaviour
{
	float lifetime;
	Rigidbody rb;
	Vector3 startPos;
	Quaternion startRot;
	void Start ()
	{
		startPos = transform.position;
		startRot = transform.rotation;
		lifetime = Time.time;
		rb = GetComponent<Rigidbody> ();
	}

	void Update ()
	{
		if (transform.localPosition.y < -1f || Time.time - lifetime > 17f) {
			// Resetting the timer gives each respawn a fresh 17 seconds.
			lifetime = Time.time;
			rb.isKinematic = true;
			transform.rotation = startRot;
			transform.position = startPos;
			rb.isKinematic = false;
		}
	}
}
