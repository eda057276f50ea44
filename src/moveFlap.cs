/*
 * Swings a flap between swingStart and swingEnd, reversing on the quaternion x component: it heads
 * toward start once past 90% of swingEnd's value and toward end below 0.001.
 */
using UnityEngine;

public class moveFlap : MonoBehaviour {

	bool forward = false;

	public GameObject swingStart;
	public GameObject swingEnd;
	Quaternion swingto;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if ((Mathf.Abs(transform.localRotation.x) > Mathf.Abs(swingEnd.transform.localRotation.x)*0.9f)) {

			forward = true;

		}

		if ((Mathf.Abs(transform.localRotation.x) < 0.001f)) {

			forward = false;

		}

		if (forward) {
			swingto = swingStart.transform.localRotation;
		} else {
			swingto = swingEnd.transform.localRotation;
		}
			
		// Lerp by deltaTime only approaches its target, so the 90% threshold is what lets the
		// swing turn back.
		transform.localRotation = Quaternion.Lerp(transform.localRotation, swingto, Time.deltaTime * 1f);

	}
}
