// Stand-in for the Facebook SDK for Unity (Facebook.Unity), a sign-in service: FB.Init,
// ActivateApp, LogInWithReadPermissions, IsLoggedIn and the access token. A login grants the
// asked permissions and a token for the one local user of this device; a test's own call to
// FB.CancelNextLogin makes the next login be cancelled, as a player closing the dialog would.
// The SDK answers on the main thread at the start of the next frame.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result);

    public interface ILoginResult
    {
        string Error { get; }
    }

    public static class FB
    {
        /// <summary>The one Facebook user of this device.</summary>
        internal const string LocalUserId = "1000001";
        internal const string LocalUserName = "Local Facebook User";

        static HideUnityDelegate hideUnity;
        static bool cancelNextLogin;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            hideUnity = onHideUnity;
            UnityEngine.EngineHost.Post(() => onInitComplete());
        }

        public static void ActivateApp()
        {
            if (!IsInitialized) throw new InvalidOperationException("FB.Init has not been called");
        }

        /// <summary>The player closes the next login dialog instead of accepting it.</summary>
        public static void CancelNextLogin() { cancelNextLogin = true; }

        /// <summary>The login dialog covers the game until it answers; accepting it issues a new token.</summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (!IsInitialized) throw new InvalidOperationException("FB.Init has not been called");
            hideUnity?.Invoke(false);
            LoginResult result = new LoginResult();
            if (cancelNextLogin)
            {
                cancelNextLogin = false;
                AccessToken.CurrentAccessToken = null;
                result.Error = "User cancelled login";
            }
            else
            {
                AccessToken.CurrentAccessToken = AccessToken.Issue(LocalUserId, new List<string>(permissions));
            }
            UnityEngine.EngineHost.Post(() =>
            {
                hideUnity?.Invoke(true);
                callback(result);
            });
        }

        class LoginResult : ILoginResult
        {
            public string Error { get; set; }
        }
    }

    public class AccessToken
    {
        static Dictionary<string, AccessToken> issued = new Dictionary<string, AccessToken>();

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
        public string TokenString { get; private set; }

        internal static AccessToken Issue(string userId, List<string> permissions)
        {
            AccessToken token = new AccessToken { UserId = userId, Permissions = permissions, TokenString = Guid.NewGuid().ToString("N") };
            issued[token.TokenString] = token;
            return token;
        }

        /// <summary>The token with this string, if Facebook issued it; what a game server checks.</summary>
        internal static AccessToken Find(string tokenString)
        {
            return tokenString != null && issued.TryGetValue(tokenString, out AccessToken token) ? token : null;
        }
    }
}
