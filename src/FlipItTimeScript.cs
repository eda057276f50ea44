/*
 * Slides this object between a shown and a hidden position according to GlobalScript.flipHandRotZ.
 * The object hides quickly once the value reaches -60 or less, unless loading, and otherwise
 * slides back into view slowly. Under the cylinder's meter formula, -60 matches a flipAmount of
 * about 51 or less. In three named scenes the two positions follow marker objects; elsewhere they
 * are fixed coordinates. The object survives only in PoolRoom.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class FlipItTimeScript : MonoBehaviour
{
	Vector3 flipItTimeShowPos;
	Vector3 flipItTimeHidePos;
	public GameObject flipItTimeHidePosObj;
	public GameObject flipItTimeShowPosObj;

	void Start ()
	{
		if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR" || SceneManager.GetActiveScene().name == "cupwars") {
			flipItTimeShowPos = flipItTimeShowPosObj.transform.position;
			flipItTimeHidePos =  flipItTimeHidePosObj.transform.position;
		} else {
			flipItTimeShowPos = new Vector3 (0.25f, 1.3f, -0.6f);
			flipItTimeHidePos = new Vector3 (0.7f, 1.15f, -0.6f);
		}

		// The object is removed outside PoolRoom, after its positions are set.
		if (GlobalScript.roomSelected != "PoolRoom") {
			GameObject.Destroy (gameObject);
			
		}
	}

	void Update ()
	{
		// Moves only while more than 0.1 from the current target, so it settles once close.
		if ((Vector3.Distance (transform.position, flipItTimeShowPos) > 0.1f 
			&& (!(GlobalScript.flipHandRotZ <= -60f) || GlobalScript.loading)) 
			|| (Vector3.Distance (transform.position, flipItTimeHidePos) > 0.1f 
												&& GlobalScript.flipHandRotZ <= -60f & !GlobalScript.loading)) {

			// The marker positions are re-read while moving, so a marker that moves is followed.
			if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR" || SceneManager.GetActiveScene().name == "cupwars") {
				flipItTimeShowPos = flipItTimeShowPosObj.transform.position;
				flipItTimeHidePos = flipItTimeHidePosObj.transform.position;
			}
			if (GlobalScript.flipHandRotZ <= -60f && !GlobalScript.loading) {
				// Hiding uses a factor of 18 and showing uses 3, so the object hides fast and
				// returns slowly.
				transform.position = Vector3.Lerp (transform.position, flipItTimeHidePos, 18f * Time.deltaTime);
			} else {
				transform.position = Vector3.Lerp (transform.position, flipItTimeShowPos, 3f * Time.deltaTime);
			}

		}
	}
}
