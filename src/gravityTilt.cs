/*
 * Tilts this object's z angle with sideways gravity: with zero x gravity it eases toward 90
 * degrees, and otherwise it drifts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gravityTilt : MonoBehaviour
{
	

	void Update ()
	{
		if (Physics.gravity.x == 0f) {
			transform.localEulerAngles = Vector3.Lerp (
				transform.localEulerAngles, 
				new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, 90f), 
				Time.deltaTime * 1f);
		} else {
			// Lerp from z toward z - g.x/3 by deltaTime moves z by about g.x/3 degrees per second;
			// e.g. g.x = 3 gives about 1 degree per second.
			transform.localEulerAngles = Vector3.Lerp (
				transform.localEulerAngles, 
				new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z - (Physics.gravity.x / 3f)), 
				Time.deltaTime * 1f);
			
		}
	}

}
