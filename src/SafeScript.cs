/*
 * Two seconds after Start the object spawns a MenuSelectExplosion effect, which is removed after
 * one second, and destroys itself; its first collision alone shakes the camera at five times the
 * usual magnitude.
 */
using UnityEngine;

public class SafeScript : MonoBehaviour
{
	private float startTime;
	private bool hitTable; 

	void Start()
	{
		startTime = Time.time; 
	}

	void Update()
	{
		if (Time.time - startTime > 2) {
			Destroy (Instantiate (Resources.Load ("MenuSelectExplosion", typeof(GameObject)), transform.position, transform.rotation), 1f); 
			Destroy (this.gameObject); 
		}
       
   	}

	void OnCollisionEnter (Collision other) {
		if (hitTable == false) {
			hitTable = true; 
			StartCoroutine (GlobalScript.Shake (GlobalScript.shakeTime, GlobalScript.shakeMag * 5));
		}
	}
}
