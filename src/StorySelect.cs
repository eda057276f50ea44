/*
 * Runs one story tile of a selection menu, with arrayPos indexing the GameSparksManager arrays.
 * Its label comes from chapter count and progress, and OnEnable hides it until the required
 * earlier stories are completed. A tap either opens the shared MenuSimple message pane to buy or
 * confirm an unlock, or saves the choice, shows a PleaseWait overlay and loads the story's scene.
 * Update pulses UnlockImage once refreshObject allows it, and zooms the tile after a start tap.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;


public class StorySelect : MonoBehaviour {
	/// <summary>
	/// Pulse targets; Update flips phase at 1.25 and 0.85 because Lerp only approaches these limits
	/// and never reaches them.
	/// </summary>
	private Vector3 unlockSmall;
	private Vector3 unlockBig;
	private Vector3 origScale;
	public GameObject UnlockImage;
	public GameObject UnlockButton;
	public GameObject MainCanvas;
	public GameObject pleaseWait;
	public int arrayPos;
	private string lerpUnlockState = "out";
	private bool lerpUnlock;
	private bool moveIt;
	/// <summary>
	/// Set by the first start tap and never cleared here, so later taps spawn no second overlay or
	/// load.
	/// </summary>
	private bool loading;

	void Start () {
		setObjectText();
		unlockSmall = new Vector3(0.8f, 0.8f, 0.8f);
		unlockBig = new Vector3(1.3f, 1.3f, 1.3f);

		origScale = this.transform.localScale;

		refreshObject();
	}
	void OnEnable(){
		// OnEnable refreshes the label too, so it follows sm_progress each time the tile is shown
		// again, not only on its first Start.
		setObjectText();
		if (this.name == "WhiteCube") {
			if (GameSparksManager.sm_completed [0] == false) {
				this.gameObject.SetActive (false);
			} else {
				this.gameObject.SetActive (true);
			}
		}	
		// Only WhiteCube's branch activates; the rest only deactivate, each needing every listed
		// story completed: with [2] and [3] done but [4] not, RedCube, PinkCube and BlueCube stay
		// hidden.
		if (GameSparksManager.sm_completed [1] == false) { 
			if (this.name == "GreenCube" || this.name == "OrangeCube" || this.name == "PurpleCube") {
				this.gameObject.SetActive (false);
			}
		}
		if (GameSparksManager.sm_completed [2] == false || GameSparksManager.sm_completed [3] == false || GameSparksManager.sm_completed [4] == false) { 
			if (this.name == "RedCube" || this.name == "PinkCube" || this.name == "BlueCube") {
				this.gameObject.SetActive (false);
			}
		}
		if (GameSparksManager.sm_completed [5] == false || GameSparksManager.sm_completed [6] == false || GameSparksManager.sm_completed [7] == false) {
			if (this.name == "YellowCube" || this.name == "BrownCube") {
				this.gameObject.SetActive (false);
			}		
		}
		if (GameSparksManager.sm_completed [8] == false || GameSparksManager.sm_completed [9] == false) {
			if (this.name == "BlackCube") {
				this.gameObject.SetActive (false);
			}		
		}
		if (GameSparksManager.sm_completed [10] == false) {
			if (this.name == "GreyCube") {
				this.gameObject.SetActive (false);
			}		
		}
		if (GameSparksManager.sm_completed [11] == false) {
			if (this.name == "ClearCube") {
				this.gameObject.SetActive (false);
			}		
		}
	}

	public void setObjectText(){
		UnlockImage.SetActive (true);
		// Zero chapters gives "Coming Soon"; progress at or past the count gives "Completed";
		// otherwise the 1-based next chapter, so progress 2 shows "Chapter\n3". storyTapped reads
		// this text back.
		if (GameSparksManager.sm_chapters [arrayPos] == 0) {
			GetComponentInChildren<Text>().text = "Coming Soon";
		} else {
			if (GameSparksManager.sm_progress [arrayPos] >= GameSparksManager.sm_chapters [arrayPos]) {
				GetComponentInChildren<Text>().text = "Completed";
			} else {
				GetComponentInChildren<Text>().text = "Chapter\n" + (GameSparksManager.sm_progress [arrayPos] + 1);
			}
		}
	}

	public void Update(){
		if (lerpUnlock) {
			if (lerpUnlockState == "out") {
				// A 4*deltaTime share of the gap per frame, about 0.067 at 60 fps, takes 0.85 to
				// about 0.88 first, easing toward 1.3.
				UnlockImage.transform.localScale = Vector3.Lerp (UnlockImage.transform.localScale, unlockBig, 4 * Time.deltaTime);
				if (UnlockImage.transform.localScale.x >= 1.25f) {
					lerpUnlockState = "in";
				}
			} else if (lerpUnlockState == "in") {
				UnlockImage.transform.localScale = Vector3.Lerp (UnlockImage.transform.localScale, unlockSmall, 2.5f * Time.deltaTime);
				if (UnlockImage.transform.localScale.x <= 0.85f) {
					lerpUnlockState = "out";
				}
			}
		}
		if (moveIt) {
			this.transform.localScale = Vector3.Lerp (this.transform.localScale, new Vector3(6, 6, 6), 4 * Time.deltaTime);
			if (this.transform.localScale.x >= 5) {
				moveIt = false;
				MenuSimple.selStory.SetActive (false);
				this.transform.localScale = origScale;
			}
		}
	}
	public void storyTapped(){
		// The label drives the tap: "Coming Soon" does nothing, a locked story opens the message
		// pane, anything else starts the story.
		if (!GetComponentInChildren <Text> ().text.Equals ("Coming Soon")) {
			if (GameSparksManager.sm_locked [arrayPos]) {
				if (GlobalScript.flipCoins < GameSparksManager.sm_lockamounts [arrayPos]) {
					// Shows the shortfall: price 50 with 30 coins reads "20 flip coin needed".
					MenuSimple.messagePaneMessage.GetComponentInChildren <Text> ().text = (GameSparksManager.sm_lockamounts [arrayPos] - GlobalScript.flipCoins) + " flip coin needed \nto Unlock " + GameSparksManager.sm_realnames [arrayPos] + "\n\nTap Get Coins to Get More";
					MenuSimple.buttonUnlock.SetActive (false);
					MenuSimple.buttonGetCoins.SetActive (true);
					MenuSimple.buttonOk.SetActive (false);
					MenuSimple.buttonCancel.SetActive (true);
					MenuSimple.messagePane.SetActive (true);
					MenuSimple.messagePane.transform.SetAsLastSibling ();
					UnlockButton.SetActive (false);
				} else {
					// No coins are spent here; this tile's index, image, name and position are
					// staged in statics for the confirm button and the prompt is shown.
					GameSparksManager.unlockType = "story";
					MenuSimple.tappedArrayPos = arrayPos;
					MenuSimple.UnlockImageSelected = UnlockImage;
					MenuSimple.tblSelImage = gameObject;
					MenuSimple.nameTapped = this.name;
					MenuSimple.explodePosition = gameObject.transform.position;
					MenuSimple.messagePaneMessage.GetComponentInChildren <Text> ().text = "Unlock " + GameSparksManager.sm_realnames [arrayPos] + "?";
					MenuSimple.buttonUnlock.SetActive (true);
					MenuSimple.buttonGetCoins.SetActive (false);
					MenuSimple.buttonOk.SetActive (false);
					MenuSimple.buttonCancel.SetActive (true);
					MenuSimple.messagePane.SetActive (true);
					UnlockButton.SetActive (true);
				}
			} else {
				if (GetComponentInChildren <Text> ().text == "Completed") {
					// Replaying a completed story restarts it at progress 0, the first chapter.
					GameSparksManager.sm_progress [arrayPos] = 0;
				}

				refreshObject ();
				GlobalScript.roomSelected = this.name;
				PlayerPrefs.SetString ("roomSelected", GlobalScript.roomSelected);
				PlayerPrefs.SetInt ("roomSelectedPos", arrayPos);

				moveIt = true;
				if (!loading) {
					loading = true;
					pleaseWait = Instantiate (Resources.Load ("PleaseWait", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
					pleaseWait.transform.SetParent (MainCanvas.transform);
					pleaseWait.transform.localPosition = new Vector3 (0, 0, 0);
					pleaseWait.transform.localScale = new Vector3 (1, 1, 1);
					int loadScene;
					// arrayPos 0 to 11 maps to scene arrayPos + 12, e.g. 3 to 15; any other value
					// falls back to 12.
					switch(arrayPos){
					case 0:
						loadScene = 12;
						break;
					case 1:
						loadScene = 13;
						break;
					case 2:
						loadScene = 14;
						break;
					case 3:
						loadScene = 15;
						break;
					case 4:
						loadScene = 16;
						break;
					case 5:
						loadScene = 17;
						break;
					case 6:
						loadScene = 18;
						break;
					case 7:
						loadScene = 19;
						break;
					case 8:
						loadScene = 20;
						break;
					case 9:
						loadScene = 21;
						break;
					case 10:
						loadScene = 22;
						break;
					case 11:
						loadScene = 23;
						break;
					default:
						loadScene = 12;
						break;
					}
					GlobalScript.LoadScene (loadScene);
				}
			}
		}
	}
	public void refreshObject(){
		// The pulse starts only for a locked story with a positive price the player can afford;
		// nothing here clears lerpUnlock again.
		if (GlobalScript.flipCoins >= GameSparksManager.sm_lockamounts [arrayPos] && GameSparksManager.sm_lockamounts [arrayPos] > 0 && GameSparksManager.sm_locked [arrayPos]) {
			lerpUnlock = true;
		}
	}
}
