/*
 * Runs one table tile, with arrayPos indexing the MenuSimple table arrays. Locked tables show
 * UnlockImage, pulsing once affordable, and a tap opens the shared coin or unlock prompt; an
 * unlocked tile becomes MenuSimple.tableSelected, sets the bonus and saved choice, then zooms.
 * When the zoom ends, Update swaps the background to the selected table's room sprite and hides
 * the table panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;



public class TableSelect : MonoBehaviour {
	private Vector3 unlockSmall;
	private Vector3 unlockBig;
	private Vector3 origScale;
	public GameObject UnlockImage;
	public GameObject UnlockButton;
	public GameObject MainCanvas;
	public int arrayPos;
	/// <summary>
	/// Static, so every tile shares it and the last load wins; tableTapped reloads it before
	/// staging the unlock.
	/// </summary>
	private static Sprite tblSprite;
	private string lerpUnlockState = "out";
	private bool lerpUnlock;
	private bool moveIt;

	void Start () {
		if (MenuSimple.tableLocks [arrayPos] == true) {
			UnlockImage.SetActive (true);
		} else {
			UnlockImage.SetActive (false);
		}
		tblSprite = Resources.Load<Sprite>(MenuSimple.tables[arrayPos]);

		unlockSmall = new Vector3(0.8f, 0.8f, 0.8f);
		unlockBig = new Vector3(1.3f, 1.3f, 1.3f);

		origScale = this.transform.localScale;

		// Runs after the load above, so tblSprite ends up holding the selected table's sprite, not
		// this tile's.
		refreshObject();
	}

	public void Update(){
		if (lerpUnlock) {
			if (lerpUnlockState == "out") {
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
				MenuSimple.cameraPlaneStatic.SetActive (false);
				MenuSimple.backgroundStatic.SetActive (true);
				// Loads "room" plus the selected table's name, so name X gives resource "roomX".
				MenuSimple.backgroundStatic.GetComponent <Image> ().sprite =  Resources.Load<Sprite>("room" + MenuSimple.tableNames[MenuSimple.tableSelected]);
				MenuSimple.selTable.SetActive (false);
				this.transform.localScale = origScale;
			}
		}
	}
	public void tableTapped(){		
		tblSprite = Resources.Load<Sprite>(MenuSimple.tables[arrayPos]);

		if (MenuSimple.tableLocks [arrayPos] == true) {
			if (GlobalScript.flipCoins < MenuSimple.tableLockAmounts [arrayPos]) {
				// Price 40 with 25 coins reads "15 flip coin needed".
				MenuSimple.messagePaneMessage.GetComponentInChildren <Text> ().text = (MenuSimple.tableLockAmounts [arrayPos] - GlobalScript.flipCoins) + " flip coin needed \nto Unlock " + MenuSimple.tableRealNames [arrayPos] + "\n\nTap Get Coins to Get More";
				MenuSimple.buttonUnlock.SetActive (false);
				MenuSimple.buttonGetCoins.SetActive (true);
				MenuSimple.buttonOk.SetActive (false);
				MenuSimple.buttonCancel.SetActive (true);
				MenuSimple.messagePane.SetActive (true);
				UnlockButton.SetActive (false);
			} else {
				// Only stages this tile for the confirm button; arrayPos goes into three
				// MenuSimple fields and the sprite into two.
				GameSparksManager.unlockType = "table";
				MenuSimple.tappedArrayPos = arrayPos;
				MenuSimple.UnlockImageSelected = UnlockImage;
				MenuSimple.tblSelSprite = tblSprite;
				MenuSimple.tblSelImage = gameObject;
				MenuSimple.arrayPosTapped = arrayPos;
				MenuSimple.tblSpriteTapped = tblSprite;
				MenuSimple.nameTapped = this.name;
				MenuSimple.tableSelectedTapped = arrayPos;
				MenuSimple.explodePosition = gameObject.transform.position;
				MenuSimple.messagePaneMessage.GetComponentInChildren <Text> ().text = "Unlock " + MenuSimple.tableRealNames [arrayPos] + "?";
				MenuSimple.buttonUnlock.SetActive (true);
				MenuSimple.buttonGetCoins.SetActive (false);
				MenuSimple.buttonOk.SetActive (false);
				MenuSimple.buttonCancel.SetActive (true);
				MenuSimple.messagePane.SetActive (true);
				UnlockButton.SetActive (true);
			}
		} else {
			// Must precede refreshObject, which shows the sprite of MenuSimple.tableSelected in
			// tblImage.
			MenuSimple.tableSelected = arrayPos;
			refreshObject();
			// The bonus is the chosen table's; a tap that only opens the unlock prompt leaves it.
			GlobalScript.tableBonus = MenuSimple.tableBonus[arrayPos];
			GlobalScript.roomSelected = this.name;
			PlayerPrefs.SetString ("roomSelected", GlobalScript.roomSelected);
			PlayerPrefs.SetInt ("roomSelectedPos", arrayPos);
			moveIt = true;
		}
	}
	public void refreshObject(){
		// The pulse starts only for a locked table with a positive price the player can afford,
		// and is never cleared here.
		if (GlobalScript.flipCoins >= MenuSimple.tableLockAmounts [arrayPos] && MenuSimple.tableLockAmounts [arrayPos] > 0 && MenuSimple.tableLocks [arrayPos] == true) {
			lerpUnlock = true;
		}

		// Uses the selected table, not this tile, so any tile refreshing keeps tblImage on the
		// current choice.
		tblSprite = Resources.Load<Sprite>(MenuSimple.tables[MenuSimple.tableSelected]);
		MenuSimple.tblImage.GetComponent<Image> ().sprite = tblSprite;
	}
}
