/*
 * Clears the shared menu view when a scene starts, and sets a speed and a vertical offset for the
 * stats and cupwars scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraScript : MonoBehaviour {

	float yDelta;
	float speed;

	void Start () {
		GlobalScript.menuViewing = "";
		speed = 0.2f;
		if(SceneManager.GetActiveScene().name == "stats")
		{
			speed = 0.6f;
			yDelta = -1f;
		}
		if(SceneManager.GetActiveScene().name == "cupwars")
		{
			speed = 0.6f;
			yDelta = 0f;
		}
	}

	void Update () {

	}
}
