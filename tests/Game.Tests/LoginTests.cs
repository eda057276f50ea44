/*
 * Drives the login screen. The sign-in buttons show or hide the button group, panel and password
 * field, and record which login was used. A completed custom, device or Facebook sign-in sets isGS
 * and loads scene 1. Screen builds the objects the buttons share. The tests then press buttons,
 * advance frames for the server replies and read the connecting text.
 */
using Facebook.Unity;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoginTests : GameTest
{
    /// <summary>The login screen as its scene holds it.</summary>
    class Screen
    {
        /// <summary>
        /// The panel and connecting text start hidden, as the constructor below sets them.
        /// </summary>
        public readonly GameObject buttons = Make("ButtonGroup"), panel = Make("CustomLoginPanel"), connecting = Make("Connecting", typeof(Text));
        public readonly GameObject passwordField = Make("PasswordField"), loginText = Make("LoginText", typeof(Text)), passwordText = Make("PasswordText", typeof(InputField));
        public readonly LoginButtons login = Make("Login").AddComponent<LoginButtons>();

        public Screen()
        {
            login.buttonGroup = buttons;
            login.CustomLoginPanel = panel;
            login.ConnectingText = connecting;
            login.PasswordField = passwordField;
            login.LoginFieldText = loginText;
            login.PasswordFieldText = passwordText;
            panel.SetActive(false);
            connecting.SetActive(false);
        }

        public string Status { get { return connecting.GetComponent<Text>().text; } }

        /// <summary>
        /// The Custom button opens the panel, and only then are the name and password filled in, as
        /// a player would type them.
        /// </summary>
        public void OpenCustom(string name, string password)
        {
            Custom custom = Make("Custom").AddComponent<Custom>();
            custom.buttonGroup = buttons;
            custom.CustomLoginPanel = panel;
            custom.ConnectingText = connecting;
            custom.PasswordField = passwordField;
            custom.signinCustom();
            loginText.GetComponent<Text>().text = name;
            passwordText.GetComponent<InputField>().text = password;
        }
    }

    [Fact]
    public void AccountSignInRegistersThenRefusesAWrongPassword()
    {
        // A password that an earlier version kept on the device.
        PlayerPrefs.SetString("FlipItPassword", "secret");
        Screen screen = new Screen();
        screen.OpenCustom("flipper", "secret");
        Assert.True(screen.panel.activeSelf && screen.passwordField.activeSelf);
        Assert.False(screen.buttons.activeSelf);
        Assert.Equal("Custom", GameSparksManager.loginType);
        // The status changes to Connecting at once and to Connected after two frames, once the
        // reply has come back.
        screen.login.signinCustomGo();
        Assert.Equal("Connecting . . . . ", screen.Status);
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal("Connected.  Please wait . . . . ", screen.Status);
        Assert.True(GameSparksManager.isGS);
        Assert.Equal("Custom", PlayerPrefs.GetString("previousLogin"));
        Assert.Equal("flipper", PlayerPrefs.GetString("FlipItLogin"));
        // The password saved under FlipItPassword is expected to be emptied once sign-in succeeds,
        // while the name is kept under FlipItLogin.
        Assert.Equal("", PlayerPrefs.GetString("FlipItPassword"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        // The second half starts from scene 0 with a fresh screen and the same name, now
        // registered, so a different password is refused.
        SceneManager.LoadScene(0);
        EngineHost.Frame();
        screen = new Screen();
        screen.OpenCustom("flipper", "wrong");
        screen.login.signinCustomGo();
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.StartsWith("Could not login.", screen.Status);
        Assert.EndsWith("wrong password", screen.Status);
        // On refusal the buttons return, isGS is cleared, loginType is emptied and the scene stays
        // at 0.
        Assert.True(screen.buttons.activeSelf);
        Assert.False(GameSparksManager.isGS);
        Assert.Equal("", GameSparksManager.loginType);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void DeviceSignInRenamesThePlayer()
    {
        Screen s = new Screen();
        Device device = Make("Device").AddComponent<Device>();
        device.buttonGroup = s.buttons;
        device.CustomLoginPanel = s.panel;
        device.ConnectingText = s.connecting;
        device.PasswordField = s.passwordField;
        device.signinDevice();
        // Device sign-in hides the password field and records Device as the login type.
        Assert.False(s.passwordField.activeSelf);
        Assert.Equal("Device", GameSparksManager.loginType);
        s.loginText.GetComponent<Text>().text = "Pocket";
        // The name typed for a device sign-in becomes the user name. A later device request
        // returns it as the display name, so the server record was renamed.
        s.login.signinCustomGo();
        EngineHost.Frame();
        Assert.Equal("Pocket", GameSparksManager.userName);
        Assert.Equal("Device", PlayerPrefs.GetString("previousLogin"));
        string shownName = null;
        new DeviceAuthenticationRequest().Send(response => shownName = response.DisplayName);
        EngineHost.Frame();
        Assert.Equal("Pocket", shownName);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void FacebookSignInConnectsToTheServerOrShowsTheCancel()
    {
        Screen s = new Screen();
        FaceBook facebook = Make("Facebook").AddComponent<FaceBook>();
        facebook.buttonGroup = s.buttons;
        facebook.ConnectingText = s.connecting;
        // The first frame initializes the Facebook SDK.
        EngineHost.Frame();
        Assert.True(FB.IsInitialized);

        // The next login is set to be cancelled. Time is paused while the login is pending and set
        // back to 1 once the cancel is reported.
        FB.CancelNextLogin();
        facebook.signinFacebook();
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Frame();
        Assert.StartsWith("Could not connect to Facebook", s.Status);
        Assert.True(s.buttons.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // A second attempt succeeds after two frames. It gives a non-empty user name, records
        // Facebook as the previous login and grants the email permission.
        facebook.signinFacebook();
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal("Success!  Starting Flip It Game . . . . ", s.Status);
        Assert.False(string.IsNullOrEmpty(GameSparksManager.userName));
        Assert.Equal("Facebook", PlayerPrefs.GetString("previousLogin"));
        Assert.Contains("email", AccessToken.CurrentAccessToken.Permissions);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void OtherButtonsRecordTheirLoginTypeAndCancelResets()
    {
        Screen s = new Screen();
        Amazon amazon = Make("Amazon").AddComponent<Amazon>();
        amazon.buttonGroup = s.buttons;
        amazon.ConnectingText = s.connecting;
        // This button records its type and shows the connecting text with isGS set, without
        // needing a frame.
        amazon.signinAmazon();
        Assert.Equal("Amazon", PlayerPrefs.GetString("previousLogin"));
        Assert.True(s.connecting.activeSelf && GameSparksManager.isGS);
        GooglePlus google = Make("Google").AddComponent<GooglePlus>();
        google.buttonGroup = s.buttons;
        google.ConnectingText = s.connecting;
        google.signinGoogle();
        Assert.Equal("Google", PlayerPrefs.GetString("previousLogin"));
        GameCenter gameCenter = Make("GameCenter").AddComponent<GameCenter>();
        // The GameCenter component's object is gone after one frame.
        EngineHost.Frame();
        Assert.True(gameCenter == null);

        // cancel brings back the buttons, hides the rest and sets loginType to D. showLogin then
        // empties loginType and clears isGS.
        s.login.cancel();
        Assert.True(s.buttons.activeSelf);
        Assert.False(s.panel.activeSelf || s.connecting.activeSelf || s.passwordField.activeSelf);
        Assert.Equal("D", GameSparksManager.loginType);
        s.login.showLogin();
        Assert.Equal("", GameSparksManager.loginType);
        Assert.False(GameSparksManager.isGS);

        // restoreDeviceID opens exactly one mailto link whose body ends with this device's unique
        // identifier.
        s.login.restoreDeviceID();
        Assert.EndsWith("body=" + SystemInfo.deviceUniqueIdentifier, Assert.Single(EngineHost.OpenedUrls));
        Assert.StartsWith("mailto:", EngineHost.OpenedUrls[0]);
    }
}
