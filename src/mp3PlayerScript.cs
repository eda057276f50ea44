/*
 * Plays a set of 16 numbered music tracks through the AudioSource on the assigned player object,
 * and writes the current number in GlobalScript.mp3PlayerTrackNo to PlayerPrefs each time a track
 * is set. When the object is named "note", Start picks a random track. setTrackNo then loads the
 * clip for that number, shows its title on other objects, and starts playback when music is not
 * paused. Update moves on to the next track once the source has stopped and more than 60 seconds
 * have passed since the last track was set.
 */
using UnityEngine;
using UnityEngine.UI;

public class mp3PlayerScript : MonoBehaviour {

	public GameObject mp3Player;
	/// <summary>
	/// Holds the clip that setTrackNo loaded; if the track number matches no case, the previous
	/// clip is kept.
	/// </summary>
	AudioClip trackPlaying;
	private AudioSource mp3Source;
	/// <summary>
	/// Holds the Time.time at which the current track was set; Update measures the 60-second wait
	/// from this value.
	/// </summary>
	private float musicStarted;

	void Start () {
		mp3Source = mp3Player.GetComponent<AudioSource> ();
		if (this.name == "note") {
			// The integer overload of Random.Range excludes its upper bound, so this picks a track
			// from 1 to 16.
			GlobalScript.mp3PlayerTrackNo = Random.Range (1, 17);
			PlayerPrefs.SetString ("mp3PlayerTrackNo", GlobalScript.mp3PlayerTrackNo.ToString ());
			mp3Source.volume = 0.5f;
			if (GlobalScript.mp3PlayerTrackNo == 0) {
				GlobalScript.mp3PlayerTrackNo = 1;
			}
			if (mp3Source.isPlaying == true && GlobalScript.musicPaused == 0) {
				musicStarted = Time.time;
			}
		}
		setTrackNo ();
	}

	void Update () {
		// Example: a track is set at Time.time 10 and stops at 40; nothing happens until Time.time
		// passes 70, then the next track loads.
		if (mp3Source.isPlaying == false && GlobalScript.musicPaused == 0 && Time.time - musicStarted > 60) {
			mp3Next ();
		}
	}

	public void mp3Next()
	{
		if (GlobalScript.musicPaused == 0) {
			GlobalScript.mp3PlayerTrackNo++;
			// Wraps past the last track, so track 16 advances to 17, which resets to 1.
			if (GlobalScript.mp3PlayerTrackNo > 16) {
				GlobalScript.mp3PlayerTrackNo = 1;
			}
			setTrackNo ();
		}

		GlobalScript.showSwipeTooSmall = false;
		setTrackNo ();
	}

	public void setTrackNo ()
	{
		string mp3PlayerText = "";
		// Resetting the timer here restarts the 60-second wait in Update for every newly set
		// track.
		musicStarted = Time.time;
		PlayerPrefs.SetString ("mp3PlayerTrackNo", GlobalScript.mp3PlayerTrackNo.ToString ());
		switch (GlobalScript.mp3PlayerTrackNo) {
			
		case 1:
			mp3PlayerText = "Living Under\nEnemy";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under - Enemy - mid60 for app");
			break;
		case 2:
			mp3PlayerText = "Living Under\nNo Worse For The Wear";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under - No Worse for the Wear - mid60 for app");
			break;
		case 3:
			mp3PlayerText = "Living Under\nLiving Under";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under -  Living Under - mid60 for app");
			break;
		case 4:
			mp3PlayerText = "Living Under\nWhiskey n' Chicken";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under -   Whiskey n' Chicken - mid60 for app");
			break;
		case 5:
			mp3PlayerText = "Living Under\nThe Usual";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under -  The Usual - mid60 for app");
			break;
		case 6:
			mp3PlayerText = "Living Under\nPuddin Pie";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under -  Puddin Pie - mid60 for app");
			break;
		case 7:
			mp3PlayerText = "Living Under\nOne Man's Tragedy";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under -  One Man's Tragedy - mid60 for app");
			break;
		case 8:
			mp3PlayerText = "Living Under\nThe Dusk";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under -  The Dusk - mid60 for app");
			break;
		case 9:
			mp3PlayerText = "Living Under\nJam Session 1";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under - Jam Session 1");
			break;
		case 10:
			mp3PlayerText = "Living Under\nJam Session 2";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under - Jam Session 2");
			break;
		case 11:
			mp3PlayerText = "Living Under\nJam Session 3";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under - Jam Session 3");
			break;
		case 12:
			mp3PlayerText = "Living Under\nJam Session 4";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under - Jam Session 4");
			break;
		case 13:
			mp3PlayerText = "Living Under\nJam Session 5";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under - Jam Session 5");
			break;
		case 14:
			mp3PlayerText = "Living Under\nJam Session 6";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under - Jam Session 6");
			break;
		case 15:
			mp3PlayerText = "Living Under\nJam Session 7";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under - Jam Session 7");
			break;
		case 16:
			mp3PlayerText = "Living Under\nPromo";
			trackPlaying = (AudioClip)Resources.Load ("Sounds/Living Under - Promo");
			break;
		}
		// An object named "note" keeps its own label; every other object shows the artist and
		// title on its child Text.
		if (this.name != "note") {
			GetComponentInChildren<Text> ().text = mp3PlayerText;
		}
		mp3Source.clip = trackPlaying;
		// Play is called only while the source is stopped and musicPaused is 0.
		if (mp3Source.isPlaying == false && GlobalScript.musicPaused == 0) {
			mp3Source.Play ();
		}
	}
}
