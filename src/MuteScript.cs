using UnityEngine;
using UnityEngine.UI;

public class MuteScript : MonoBehaviour {

	/// <summary>
	/// Reads the saved "muted" value, and anything other than "yes" becomes "no", so audio starts
	/// unmuted unless the player muted it.
	/// </summary>
	void Start () {
		GlobalScript.allMuted = PlayerPrefs.GetString ("muted");
		if (GlobalScript.allMuted != "yes") {
			GlobalScript.allMuted = "no";
		}
		if (GlobalScript.allMuted == "no") {
			GetComponentInChildren<Text> ().text = "Sound On";
			AudioListener.pause = false;
		} else {
			GetComponentInChildren<Text> ().text = "Sound Off";
			AudioListener.pause = true;
		}
	}

	/// <summary>
	/// Toggles between "yes" and "no" and pauses or resumes all audio through AudioListener.pause,
	/// then saves the choice.
	/// </summary>
	public void muteTapped ()
	{
		if (GlobalScript.allMuted == "yes") {
			GetComponentInChildren<Text> ().text = "Sound On";
			AudioListener.pause = false;
			GlobalScript.allMuted = "no";
		} else {
			GetComponentInChildren<Text> ().text = "Sound Off";
			AudioListener.pause = true;
			GlobalScript.allMuted = "yes";
		}
		PlayerPrefs.SetString ("muted", GlobalScript.allMuted);
	}
}
