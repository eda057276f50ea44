/*
 * After 3 seconds, rolls the main camera about z by rockRate degrees per frame, reversing near a
 * random target angle, while x and y stay at their Start values.
 */
using UnityEngine;

public class rockBoat : MonoBehaviour
{
	private float startRocking = 3f; 
	private float rockRate = 0.015f; 
	private float sceneStart; 
	private bool rockRight = true;
	private float rockDegrees; 
	private float x;
	private float y;
	private float z; 
	void Start()
	{
		sceneStart = Time.time; 
		// Int Range excludes 40, so the swing is 0.1 to 3.9 degrees.
		rockDegrees = Random.Range (1, 40) / 10f;
		Debug.Log ("rockDegrees = " + rockDegrees); 
		x = GlobalScript.maincamera.transform.localEulerAngles.x; 
		y = GlobalScript.maincamera.transform.localEulerAngles.y;
		z = GlobalScript.maincamera.transform.localEulerAngles.z; 
	}

	void Update()
	{
		if (Time.time - sceneStart > startRocking) {
           
			if (rockRight == true) {
                GlobalScript.maincamera.transform.localEulerAngles = new Vector3 (x, y, GlobalScript.maincamera.transform.localEulerAngles.z + rockRate);
			} else {
                GlobalScript.maincamera.transform.localEulerAngles = new Vector3 (x, y, GlobalScript.maincamera.transform.localEulerAngles.z - rockRate);
			}

			// Turns within 1 degree of z + rockDegrees.
			if (Mathf.Abs (z + rockDegrees - GlobalScript.maincamera.transform.localEulerAngles.z) <= 1) {
				rockDegrees = Random.Range (1, 40) / 10f;
				Debug.Log ("rockRight = " + rockRight + " rockDegrees = " + rockDegrees); 
				if (rockRight == true) {
					rockRight = false;
					// A leftward target is written as 360 minus the swing to match wrapped Euler
					// angles: with z 0 and a 2 degree swing the target is 358.
					rockDegrees = 360f - rockDegrees; 
				} else { 
					rockRight = true; 
				}
			}
		}

    }
}
