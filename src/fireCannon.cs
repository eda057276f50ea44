/*
 * On the first collision, spawns a one-second explosion at ballSpawn, shakes at double magnitude,
 * drops 5 coins and shows a reward message; fired keeps it from repeating.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class fireCannon : MonoBehaviour
{
	bool fired = false;
	public GameObject ballSpawn;

	void OnCollisionEnter (Collision other)
	{
		if (!fired) {
			GameObject.Destroy (GameObject.Instantiate (Resources.Load ("UnlockExplosion", typeof(GameObject)), ballSpawn.transform.position, Quaternion.identity), 1f);

			StartCoroutine (GlobalScript.Shake (GlobalScript.shakeTime, GlobalScript.shakeMag * 2));
			StartCoroutine (GlobalScript.dropCoins (5));
			GlobalScript.miscReward ("Fired Cannon!\nReward = 5");
			fired = true;
		}

	}


}
