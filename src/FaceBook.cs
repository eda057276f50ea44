/*
 * Signs the player in through the Facebook SDK and then the GameSparks backend. Awake initializes
 * the SDK, signinFacebook hides the buttons and requests public_profile and email, and
 * AuthCallback takes the SDK result and sends the current access token in a
 * FacebookConnectRequest. A server success stores the display name and login type in
 * GameSparksManager's static fields, saves the type to PlayerPrefs, requests two leaderboards and
 * loads scene 1; either failure calls showLogin and shows the error text.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

public class FaceBook : MonoBehaviour
{
    public GameObject ConnectingText;
    public GameObject buttonGroup;

    private void Awake()
    {
        // Init is requested only when the SDK is not yet initialized; otherwise only the
        // activation event is logged.
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        // Called by FB.Init when it finishes; a failure is only logged.
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("FLIPIT - Failed to Initialize the Facebook SDK - " +
                "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                "- - - - - - - - - - - - - - - - - - - - - - - -");
        }
    }

    /// <summary>
    /// Passed to FB.Init as the hide callback: timeScale 0 freezes time-based game updates while
    /// the SDK covers the game, and 1 restores normal speed.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    public void signinFacebook() {

        // Hidden before the SDK call so no second login can be started meanwhile; showLogin
        // restores them on failure.
        buttonGroup.SetActive(false);

        List<string> permissions = new List<string>() { "public_profile", "email" };
        FB.LogInWithReadPermissions(permissions, AuthCallback);

        ConnectingText.SetActive(true);
        ConnectingText.GetComponent<Text>().text = "Connecting . . . . ";

    }

    /// <summary>
    /// Success is judged by FB.IsLoggedIn, not by fields of result; result is read only for its
    /// Error text.
    /// </summary>
    void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details

            ConnectingText.GetComponent<Text>().text = "Success!!";

            Debug.Log("FLIPIT - FB.IsLoggedIn!!!! " +
                "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                "- - - - - - - - - - - - - - - - - - - - - - - -");

            // The token's user id and permissions are only logged; its TokenString is what the
            // server request sends.
            var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            Debug.Log("FLIPIT - aToken.UserId = " + aToken.UserId +
                " - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                "- - - - - - - - - - - - - - - - - - - - - - - -");

            // Print current access token's granted permissions
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log("FLIPIT - perm = " + perm +
                    " - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                    "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                    "- - - - - - - - - - - - - - - - - - - - - - - -");
            }

            ConnectingText.GetComponent<Text>().text = "Connecting to Flip It Games server. . . . ";
            // Exchanges the Facebook token for a GameSparks session; the lambda runs when the
            // server replies.
            new GameSparks.Api.Requests.FacebookConnectRequest()
            .SetAccessToken(AccessToken.CurrentAccessToken.TokenString)
            .SetDoNotLinkToCurrentPlayer(false)
            .SetSwitchIfPossible(true) //Setting this to true means that if the FB profile being used is already in use,
                                       //the player logging in with FB will be switched to the other account.
            .Send((fbauth_response) =>
            {
                if (!fbauth_response.HasErrors)
                {
                    // The server's display name is kept in GameSparksManager's static state.
                    GameSparksManager.userName = fbauth_response.DisplayName;

                    ConnectingText.GetComponent<Text>().text = "Success!  Starting Flip It Game . . . . ";
                    ConnectingText.SetActive(true);

                    GameSparksManager.isGS = true;
                    GameSparksManager.loginType = "Facebook";

                    // Only a completed server login is saved as previousLogin; Facebook or server
                    // failures leave the stored value untouched.
                    PlayerPrefs.SetString("previousLogin", GameSparksManager.loginType);

                    // pull leaderboards
                    GameSparksManager.pullUserLeaderboard("AdAttempts", "");
                    GameSparksManager.pullUserLeaderboard("AdFails", "");

                    // Build index 1 loads in the background while this scene keeps running.
                    UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);

                }
                else
                {
                    // showLogin comes first: it clears the shared login fields but leaves the
                    // connecting text visible, so the error can be shown in it.
                    showLogin();
                    ConnectingText.GetComponent<Text>().text = "Could not connect to Flip It Server.  Error : " + fbauth_response.Errors.JSON;
                    Debug.Log("FLIPIT - login fail : " + fbauth_response.Errors.JSON +
                        " - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                        "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                        "- - - - - - - - - - - - - - - - - - - - -");
                }
            });
        }
        else
        {
            Debug.Log("FLIPIT - login fail : " + result.Error +
                " - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - " +
                "- - - - - - - - - - - - - - - - - - -");
            showLogin();
            ConnectingText.GetComponent<Text>().text = "Could not connect to Facebook.  Error : " + result.Error;
        }
    }

    /// <summary>
    /// Returns to the pre-login state: buttons visible, isGS false and loginType empty; the
    /// connecting text is left as it is.
    /// </summary>
    public void showLogin() {
        buttonGroup.SetActive(true);

        GameSparksManager.isGS = false;
        GameSparksManager.loginType = "";

        buttonGroup.SetActive(true);

    }

}
