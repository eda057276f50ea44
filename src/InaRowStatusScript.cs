/*
 * Slides a status panel into view while GlobalScript.prevFlipped is set and out of view otherwise.
 * It shows the value stored in GameSparksManager.iarObjects for the selected container. Show and
 * hide targets come from scene anchors in the cupwars scenes, and from GlobalScript and a fixed
 * point elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

using GameSparks.Core;
using GameSparks.Api;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine.SceneManagement;

public class InaRowStatusScript : MonoBehaviour {
	Vector3 showPos;
	Vector3 hidePos;

	public GameObject InaRowStatusStartPos;
	public GameObject InaRowStatusHidePos;

	public GameObject iarText;

	// Use this for initialization
	void Start () {

		GlobalScript.prevFlipped = false;

        // The index is the container position saved in PlayerPrefs, or 9 when none was saved; the
        // count restarts at 1.
        GameSparksManager.iarObjects[PlayerPrefs.GetInt("containerSelectedPos",9)] = 1;

		if ((SceneManager.GetActiveScene().name == "cupwarsARKit") || (SceneManager.GetActiveScene().name == "cupwarsAR") || (SceneManager.GetActiveScene().name == "cupwars")) {
			showPos = InaRowStatusStartPos.transform.position;
			hidePos = InaRowStatusHidePos.transform.position;
		} else {
            showPos = GlobalScript.inarowStatusStartPos;
            hidePos = new Vector3(-0.6808f, 1.625f, 0f);
        }
	}
	
	// Update is called once per frame
	void Update () {
        gameObject.GetComponentInChildren<Text>().text = GameSparksManager.iarObjects[PlayerPrefs.GetInt("containerSelectedPos", 9)].ToString();
        // The panel moves only while it is more than 0.1 from its target. Once there, neither
        // position nor payout is touched, so the payout calls run only during the slide.
        if (((Vector3.Distance(transform.position, showPos) > 0.1f) && GlobalScript.prevFlipped) || ((Vector3.Distance(transform.position, hidePos) > 0.1f) && !GlobalScript.prevFlipped)) {

            if ((SceneManager.GetActiveScene().name == "cupwarsARKit") || (SceneManager.GetActiveScene().name == "cupwarsAR") || (SceneManager.GetActiveScene().name == "cupwarsAR")) {
                showPos = InaRowStatusStartPos.transform.position;
                hidePos = InaRowStatusHidePos.transform.position;
            }

            if (GlobalScript.prevFlipped) {
				transform.position = Vector3.Lerp(transform.position, showPos, 4f * Time.deltaTime);
                GlobalScript.setInARowPayout();
            } else {
                // Any frame without prevFlipped, while the panel is away from hidePos, resets the
                // count to 1.
                GameSparksManager.iarObjects[PlayerPrefs.GetInt("containerSelectedPos", 9)] = 1;
                //move object out of view
				transform.position = Vector3.Lerp(transform.position, hidePos, 4f * Time.deltaTime);
                GlobalScript.setPayout();
            }
        }
	}
}
