/*
 * Retries sign-in when clicked. It configures Google Play Games with saved games, makes it the
 * active Social platform and authenticates. On success it loads the save from the cloud. On
 * failure it refreshes the shown coin count and spawns the connection-issue pop-up.
 */
using UnityEngine;

public class Reconnect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown()
	{
		Debug.Log ("FLIPIT - RECONNECT - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");

		// Activate the Google Play Games platform
		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
			.EnableSavedGames().Build();
		// InitializeInstance comes before Activate so that the activated platform uses this
		// configuration.
		GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
		GooglePlayGames.PlayGamesPlatform.Activate();

		// This flag is set before authenticating. The callback runs later, and here only its
		// failure branch clears the flag.
		GlobalScript.loadingCoins = true;
		Debug.Log ("FLIPIT - AUTHENTICATION - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
		UnityEngine.Social.localUser.Authenticate((bool success) => {
			if(success)
			{
				GPG_CloudSaveSystem cloudSave = new GPG_CloudSaveSystem();
				cloudSave.LoadFromCloud();
			}
			else
			{
				Debug.Log("FLIPIT - AUTHENTICATION FAILED - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
				GlobalScript.refreshShownFlipCoins();
				GlobalScript.SpawnConnectionIssue();
				GlobalScript.loadingCoins = false;

			}
		});
	}
}
