/*
 * Rocks the object between two marker rotations. It eases toward one marker until the x component
 * of its rotation quaternion passes 90 percent of that marker's value, then heads back to the
 * other.
 */
using UnityEngine;

public class swingIt : MonoBehaviour
{
	bool forward;
	public GameObject swingStart;
	public GameObject swingEnd;
	Quaternion swingto;

	private void Start ()
	{

	}

	private void Update ()
	{
		if (transform.localRotation.x > swingEnd.transform.localRotation.x * 0.9f) {
			forward = true;
		}
		if (transform.localRotation.x < swingStart.transform.localRotation.x * 0.9f) {
			forward = false;
		}
		if (forward) {
			swingto = swingStart.transform.localRotation;
		} else {
			swingto = swingEnd.transform.localRotation;
		}
		transform.localRotation = Quaternion.Lerp (transform.localRotation, swingto, Time.deltaTime * 1);
	}
}
