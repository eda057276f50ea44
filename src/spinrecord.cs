/*
 * Each frame eases local y toward itself plus speed, so it turns about 4 × speed degrees per
 * second.
 */
using UnityEngine;

public class spinrecord : MonoBehaviour
{

public int speed;

	// Update is called once per frame
	void Update ()
	{
		transform.localEulerAngles = Vector3.Lerp (
			transform.localEulerAngles,
			new Vector3 (
				transform.localEulerAngles.x,
				transform.localEulerAngles.y + speed,
				transform.localEulerAngles.z
			),
			Time.deltaTime * 4
		);
	}
}
