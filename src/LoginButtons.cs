/*
 * Runs the login panel's custom and device sign-in. signinCustomGo reads the static
 * GameSparksManager.loginType: for "Custom" it registers and then authenticates with the typed
 * name and password, and for "Device" it authenticates by device and then sets the display name.
 * On success it stores the login kind and user name in PlayerPrefs, sets GameSparksManager.isGS,
 * requests two user leaderboards and loads scene 1. On failure showLogin clears that shared state
 * and brings back the button group.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System.Text;
using Facebook.Unity;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;


public class LoginButtons : MonoBehaviour
{
    public GameObject loginTitle;
    /// <summary>
    /// LoginFieldText is read through a Text component and PasswordFieldText through an InputField,
    /// so each object must carry that component or GetComponent returns null.
    /// </summary>
    public GameObject LoginFieldText;
    public GameObject PasswordFieldText;
    public GameObject CustomLoginPanel;
    public GameObject ConnectingText;
    public GameObject PasswordField;
    public GameObject buttonGroup;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void cancel()
    {
        buttonGroup.SetActive(true);
        GameSparksManager.loginType = "D";
        CustomLoginPanel.SetActive(false);
        ConnectingText.SetActive(false);
        PasswordField.SetActive(false);
    }

    public void signinCustomGo()
    {
        CustomLoginPanel.SetActive(false);
        ConnectingText.SetActive(true);
        ConnectingText.GetComponent<Text>().text = "Connecting . . . . ";

        // The two branches are separate ifs, so any other loginType value only hides the panel and
        // leaves "Connecting" showing.
        if (GameSparksManager.loginType == "Custom")
        {
            GameSparksManager.userName = LoginFieldText.GetComponent<Text>().text;
            GameSparksManager.password = PasswordFieldText.GetComponent<InputField>().text;

            // The registration reply is never inspected, and authentication is sent from inside
            // its callback whatever that reply holds.
            new RegistrationRequest()
            .SetUserName(GameSparksManager.userName)
            .SetDisplayName(GameSparksManager.userName)
            .SetPassword(GameSparksManager.password)
            .Send((regResponse) => {


                new AuthenticationRequest()
                .SetUserName(GameSparksManager.userName)
                .SetPassword(GameSparksManager.password)
                .Send((response) => {
                    if (!response.HasErrors)
                    {
                        ConnectingText.GetComponent<Text>().text = "Connected.  Please wait . . . . ";

                        GameSparksManager.isGS = true;

                        PlayerPrefs.SetString("previousLogin", GameSparksManager.loginType);
                        PlayerPrefs.SetString("FlipItLogin", GameSparksManager.userName);
                        // Only the user name is kept on the device, and any value under the
                        // password key is removed.
                        PlayerPrefs.DeleteKey("FlipItPassword");

                        GameSparksManager.pullUserLeaderboard("AdAttempts", "");
                        GameSparksManager.pullUserLeaderboard("AdFails", "");
                        // The leaderboard pulls are only started here, and the scene load that
                        // follows does not wait for them.
                        SceneManager.LoadSceneAsync(1);

                    }
                    else
                    {
                        Debug.Log("Error Authenticating Player...");
                        GameSparksManager.isGS = false;
                        GameSparksManager.loginType = "";
                        // showLogin repeats the reset of isGS and loginType and shows the buttons
                        // again, while ConnectingText stays visible to carry the error set on the
                        // next line.
                        this.showLogin();
                        ConnectingText.GetComponent<Text>().text = "Could not login.  Please check network connection or user id/password.\n" + response.Errors.GetString("error");
                        Debug.Log("Could not login.  Please check network connetion." + response.Errors.GetString("error"));

                    }
                });
            });

        }

        if (GameSparksManager.loginType == "Device")
        {
            new DeviceAuthenticationRequest()
            .Send((response) => {
                if (!response.HasErrors)
                {
                    // Either way, userName ends up equal to the typed field.
                    if (GameSparksManager.userName != LoginFieldText.GetComponent<Text>().text)
                    {
                        GameSparksManager.userName = LoginFieldText.GetComponent<Text>().text;
                    }
                    // The reply to the display-name change is ignored, so success handling goes
                    // ahead without it.
                    new ChangeUserDetailsRequest().SetDisplayName(GameSparksManager.userName).Send((changeresponse) => {
                    });
                    ConnectingText.GetComponent<Text>().text = "Connected.  Please wait . . . . ";
                    ConnectingText.SetActive(true);

                    GameSparksManager.isGS = true;

                    PlayerPrefs.SetString("previousLogin", GameSparksManager.loginType);
                    PlayerPrefs.SetString("FlipItLogin", GameSparksManager.userName);
                    GameSparksManager.pullUserLeaderboard("AdAttempts", "");
                    GameSparksManager.pullUserLeaderboard("AdFails", "");
                    SceneManager.LoadSceneAsync(1);

                }
                else
                {
                    // Unlike the Custom branch, this branch resets isGS and loginType only through
                    // showLogin.
                    this.showLogin();
                    ConnectingText.GetComponent<Text>().text = "Could not login.  Please check network connetion.\n" + response.Errors.ToString();
                    Debug.Log("Could not login.  Please check network connetion." + response.Errors.ToString());

                }
            });

        }

    }

    /// <summary>
    /// Keeps only ASCII digits, letters, '.' and '_', so "a b-c.d_1!" becomes "abc.d_1". An empty
    /// string returns empty, and a null one throws when the foreach starts.
    /// </summary>
    public static string RemoveSpecialCharacters(string str)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in str)
        {
            if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_')
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    public void showLogin()
    {
        GameSparksManager.isGS = false;
        GameSparksManager.loginType = "";
        buttonGroup.SetActive(true);
    }

    public void restoreDeviceID()
    {
        // Opens a mail draft with this device's unique identifier as the body.
        Application.OpenURL("mailto:support@mail.example?subject=RestoreIDRequest&body=" + SystemInfo.deviceUniqueIdentifier);
    }
}
