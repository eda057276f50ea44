/*
 * Hides its object two seconds after activation: the first active frame records Time.time, then
 * the child Text is cleared, the object deactivated and firstStart rearmed.
 */
using UnityEngine;
using UnityEngine.UI;

public class waitThenHide : MonoBehaviour {
	private float startTime;
	public TextMesh messageText;
	private bool firstStart = true;
	void Start () {
		GetComponentInChildren<Text> ().text = "";
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.activeSelf) {
			if (firstStart) {
				startTime = Time.time;
				firstStart = false;
			}
			if (Time.time - startTime > 2) {
				firstStart = true;
				GetComponentInChildren<Text> ().text = "";
				gameObject.SetActive (false);
			}
		}		
	}
}
