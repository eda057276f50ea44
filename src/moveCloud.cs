/*
 * Gives a cloud a random scale and speed and eases it toward spawnClouds.xStop. Once its x is less
 * than xStop + 5, it removes the cloud and decrements spawnClouds.numClouds.
 */
using UnityEngine;

public class moveCloud : MonoBehaviour {

	float speed;

	// Use this for initialization
	void Start () {

		// Integer Random.Range excludes the maximum, so each axis gets a scale of 0.06 to 0.14.
		transform.localScale = new Vector3(0.05f + Random.Range(1,10)/100f, 0.05f + Random.Range(1,10)/100f, 0.05f + Random.Range(1,10)/100f);

		// 70 to 99 over 20000 gives 0.0035 to 0.00495, roughly that fraction of the remaining gap
		// per second.
		speed = Random.Range(70,100)/20000f;
		
	}
	
	// Update is called once per frame
	void Update () {

		transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(spawnClouds.xStop, transform.localPosition.y, transform.localPosition.z), speed*Time.deltaTime);

		if (transform.localPosition.x - spawnClouds.xStop < 5) {
			spawnClouds.numClouds -= 1;
			Destroy (gameObject);
		}

	}
}
