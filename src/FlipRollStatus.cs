/*
 * In PoolRoom, on its first Start, relabels the flip prompt "Roll It" and hides the cancel image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class FlipRollStatus : MonoBehaviour
{
	public GameObject tapToCancel;
	public GameObject FlipItText;
	/// <summary>
	/// Public, so the Inspector can preset it to false and skip the relabel.
	/// </summary>
	public bool firstRan = true;
	void Start ()
	{

		if (GlobalScript.roomSelected == "PoolRoom" && firstRan) {
			FlipItText.GetComponent<Text> ().text = "Roll It";
			tapToCancel.GetComponent<Image> ().enabled = false;
			firstRan = false;
		}
	}

}
