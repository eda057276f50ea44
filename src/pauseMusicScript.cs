/*
 * Pauses and resumes the music AudioSource and keeps GlobalScript.musicPaused in step, where 1
 * means paused and 0 means playing. Start applies the current flag, and mp3Pause flips it and
 * saves it to PlayerPrefs as a string. Both set the label to the action the next tap will take.
 */
using UnityEngine;
using UnityEngine.UI;

public class pauseMusicScript : MonoBehaviour {
	
	public GameObject mp3Player;
	private GameObject playIcon;
	private GameObject pauseIcon;
	AudioSource mp3PlayerSource;
	
	void Start () {
		mp3PlayerSource = mp3Player.GetComponent<AudioSource> ();
		if (GlobalScript.musicPaused == 1) {//Paused
			mp3PlayerSource.Pause ();
			GetComponentInChildren<Text> ().text = "Play";
		}
		else{
			mp3PlayerSource.UnPause ();
			GetComponentInChildren<Text> ().text = "Pause";
		}
	}

	void Update () {
	}

	public void mp3Pause()
	{
		if (GlobalScript.musicPaused == 1) {//Paused
			mp3PlayerSource.UnPause ();
			GlobalScript.musicPaused = 0;//0=Playing, 1=Paused
			GetComponentInChildren<Text> ().text = "Pause";
		}
		else{
			mp3PlayerSource.Pause ();
			GlobalScript.musicPaused = 1;//0=Playing, 1=Paused
			GetComponentInChildren<Text> ().text = "Play";
		}
		PlayerPrefs.SetString ("musicPaused", GlobalScript.musicPaused.ToString ());
	}
}
