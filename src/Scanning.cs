/*
 * Moves its object back and forth between the positions of two marker objects, easing toward the
 * current target each frame, and hides tapToDrop while the component is enabled and shows it again
 * when disabled.
 */
using UnityEngine;

public class Scanning : MonoBehaviour
{
	public GameObject scanDownPosObj;
	public GameObject scanUpPosObj;
	public GameObject tapToDrop; 
	/// <summary>
	/// Static, so every instance shares this distance, below which the direction switches.
	/// </summary>
	public static float change = 30f;
	public bool moveUp;
	Vector3 scanUpPos;
	Vector3 scanDownPos;
  
	// Use this for initialization
	void Start () {
		scanUpPos = scanUpPosObj.transform.position;
		scanDownPos = scanDownPosObj.transform.position;
       
    }

	public void OnDisable () {
		tapToDrop.SetActive(true);
	}

	public void OnEnable () {
		tapToDrop.SetActive(false);
	}
    // Update is called once per frame
    void Update () {
		// Target positions are re-read while moving so the markers may move; Lerp with factor
		// deltaTime covers that fraction of the remaining gap, so motion slows near the target and
		// relies on this threshold to turn.
		if (Vector3.Distance (transform.position, scanUpPos) > change && moveUp || Vector3.Distance (transform.position, scanDownPos) > change && !moveUp) {
			scanUpPos = scanUpPosObj.transform.position;
			scanDownPos = scanDownPosObj.transform.position;
			if (moveUp)
				transform.position = Vector3.Lerp (transform.position, scanUpPos, 1 * Time.deltaTime);
			else
				transform.position = Vector3.Lerp (transform.position, scanDownPos, 1 * Time.deltaTime);
			return;
		} else if (Vector3.Distance (transform.position, scanUpPos) <= change && moveUp) {
			moveUp = false;
		}
		if (Vector3.Distance (transform.position, scanDownPos) <= change && !moveUp) {
			moveUp = true; 
		}
	}

}
