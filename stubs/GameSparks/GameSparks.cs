// Stand-in for the GameSparks SDK and its game server (GameSparks.Core, GameSparks.Api.Requests,
// GameSparks.Api.Responses). A game's server is not rebuilt: this one keeps, in memory for the
// run, the players and the events it is sent, and answers from them. As over a network, the
// answer reaches the game's callback on the main thread at the start of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Core
{
    public class GSData
    {
        readonly Dictionary<string, object> values;

        public GSData(Dictionary<string, object> values) { this.values = values; }

        public string GetString(string key) { return values.TryGetValue(key, out object v) ? v as string : null; }

        public string JSON
        {
            // Every value is written as a quoted string and nothing is escaped, unlike the SDK's
            // GSData, which writes numbers and nested data as real JSON.
            get { return "{" + string.Join(",", values.Select(kv => "\"" + kv.Key + "\":\"" + kv.Value + "\"")) + "}"; }
        }

        public override string ToString() { return JSON; }
    }
}

namespace GameSparks.Api
{
    /// <summary>The server: its players, who is signed in, and what each has sent.</summary>
    static class Server
    {
        internal class Player
        {
            public string Id;
            public string UserName;
            public string DisplayName;
            public string Password;
            public Dictionary<string, Dictionary<string, object>> Events = new Dictionary<string, Dictionary<string, object>>();
        }

        static List<Player> players = new List<Player>();
        internal static Player signedIn;

        internal static Player Find(string userName) { return players.Find(p => p.UserName == userName); }

        internal static Player Add(string userName, string displayName, string password)
        {
            Player p = new Player { Id = "player" + (players.Count + 1), UserName = userName, DisplayName = displayName, Password = password };
            players.Add(p);
            return p;
        }

        internal static GSData Error(string message)
        {
            return new GSData(new Dictionary<string, object> { { "error", message } });
        }

        /// <summary>Players who logged this event key, best recorded scorer first.</summary>
        internal static List<LeaderboardDataResponse._LeaderboardData> Board(string shortCode, long count)
        {
            List<LeaderboardDataResponse._LeaderboardData> board = new List<LeaderboardDataResponse._LeaderboardData>();
            foreach (Player p in players.Where(p => p.Events.ContainsKey(shortCode) && p.Events[shortCode].ContainsKey("scorer"))
                .OrderByDescending(p => Convert.ToDouble(p.Events[shortCode]["scorer"])).Take((int)count))
            {
                board.Add(new LeaderboardDataResponse._LeaderboardData
                {
                    Rank = board.Count + 1,
                    UserName = p.DisplayName,
                    UserId = p.Id,
                    JSONData = new Dictionary<string, object>(p.Events[shortCode])
                });
            }
            return board;
        }
    }
}

namespace GameSparks.Api.Responses
{
    public abstract class GSResponse
    {
        public GSData Errors { get; internal set; }
        public bool HasErrors { get { return Errors != null; } }
    }

    public class RegistrationResponse : GSResponse
    {
        public string DisplayName { get; internal set; }
    }

    public class AuthenticationResponse : GSResponse
    {
        public string DisplayName { get; internal set; }
    }

    public class ChangeUserDetailsResponse : GSResponse
    {
    }

    public class LogEventResponse : GSResponse
    {
    }

    public class LeaderboardDataResponse : GSResponse
    {
        public IEnumerable<_LeaderboardData> Data { get; internal set; }

        public class _LeaderboardData
        {
            public long Rank { get; internal set; }
            public string UserName { get; internal set; }
            public string UserId { get; internal set; }
            public Dictionary<string, object> JSONData { get; internal set; }
        }
    }
}

namespace GameSparks.Api.Requests
{
    using Player = Server.Player;

    /// <summary>Makes a player with a user name, display name and password; a taken name is refused.</summary>
    public class RegistrationRequest
    {
        string userName, displayName, password;

        public RegistrationRequest SetUserName(string value) { userName = value; return this; }
        public RegistrationRequest SetDisplayName(string value) { displayName = value; return this; }
        public RegistrationRequest SetPassword(string value) { password = value; return this; }

        public void Send(Action<RegistrationResponse> callback)
        {
            RegistrationResponse response = new RegistrationResponse();
            if (string.IsNullOrEmpty(userName) || Server.Find(userName) != null)
                response.Errors = Server.Error("user name taken or empty");
            else
                response.DisplayName = (Server.signedIn = Server.Add(userName, displayName, password)).DisplayName;
            UnityEngine.EngineHost.Post(() => callback(response));
        }
    }

    /// <summary>Signs in a registered player whose password matches.</summary>
    public class AuthenticationRequest
    {
        string userName, password;

        public AuthenticationRequest SetUserName(string value) { userName = value; return this; }
        public AuthenticationRequest SetPassword(string value) { password = value; return this; }

        public void Send(Action<AuthenticationResponse> callback)
        {
            AuthenticationResponse response = new AuthenticationResponse();
            Player p = Server.Find(userName);
            if (p == null || p.Password == null || p.Password != password)
                response.Errors = Server.Error("unknown user name or wrong password");
            else
                response.DisplayName = (Server.signedIn = p).DisplayName;
            UnityEngine.EngineHost.Post(() => callback(response));
        }
    }

    /// <summary>Signs this device in as its own player, made on its first sign-in.</summary>
    public class DeviceAuthenticationRequest
    {
        public void Send(Action<AuthenticationResponse> callback)
        {
            string device = "device:" + UnityEngine.SystemInfo.deviceUniqueIdentifier;
            Server.signedIn = Server.Find(device) ?? Server.Add(device, "", null);
            AuthenticationResponse response = new AuthenticationResponse { DisplayName = Server.signedIn.DisplayName };
            UnityEngine.EngineHost.Post(() => callback(response));
        }
    }

    /// <summary>Renames the signed-in player.</summary>
    public class ChangeUserDetailsRequest
    {
        string displayName;

        public ChangeUserDetailsRequest SetDisplayName(string value) { displayName = value; return this; }

        public void Send(Action<ChangeUserDetailsResponse> callback)
        {
            ChangeUserDetailsResponse response = new ChangeUserDetailsResponse();
            // Here a display name that was never set is written as null, whereas GameSparks
            // changes only the details that the request sets.
            if (Server.signedIn == null) response.Errors = Server.Error("not signed in");
            else Server.signedIn.DisplayName = displayName;
            UnityEngine.EngineHost.Post(() => callback(response));
        }
    }

    /// <summary>Signs in the player behind a token that Facebook issued; any other token is refused.</summary>
    public class FacebookConnectRequest
    {
        string accessToken;

        public FacebookConnectRequest SetAccessToken(string value) { accessToken = value; return this; }

        /// <summary>Each Facebook user has one player here, so there is nothing to link or switch.</summary>
        public FacebookConnectRequest SetDoNotLinkToCurrentPlayer(bool value) { return this; }
        /// <summary>
        /// The flag is ignored here; in GameSparks it switches the session to the player already
        /// tied to the Facebook profile.
        /// </summary>
        public FacebookConnectRequest SetSwitchIfPossible(bool value) { return this; }

        public void Send(Action<AuthenticationResponse> callback)
        {
            AuthenticationResponse response = new AuthenticationResponse();
            Facebook.Unity.AccessToken token = Facebook.Unity.AccessToken.Find(accessToken);
            if (token == null)
            {
                response.Errors = Server.Error("invalid Facebook access token");
            }
            else
            {
                string user = "facebook:" + token.UserId;
                Server.signedIn = Server.Find(user) ?? Server.Add(user, Facebook.Unity.FB.LocalUserName, null);
                response.DisplayName = Server.signedIn.DisplayName;
            }
            UnityEngine.EngineHost.Post(() => callback(response));
        }
    }

    /// <summary>Records an event's attributes for the signed-in player; the leaderboard of the same short code reads its "scorer".</summary>
    public class LogEventRequest
    {
        string eventKey;
        readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        public LogEventRequest SetEventKey(string value) { eventKey = value; return this; }
        public LogEventRequest SetEventAttribute(string name, long value) { attributes[name] = value; return this; }

        public void Send(Action<LogEventResponse> callback)
        {
            LogEventResponse response = new LogEventResponse();
            if (Server.signedIn == null)
            {
                response.Errors = Server.Error("not signed in");
            }
            else
            {
                if (!Server.signedIn.Events.ContainsKey(eventKey)) Server.signedIn.Events[eventKey] = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> a in attributes) Server.signedIn.Events[eventKey][a.Key] = a.Value;
            }
            UnityEngine.EngineHost.Post(() => callback(response));
        }
    }

    /// <summary>The top entries of a leaderboard; empty when nobody has scored.</summary>
    public class LeaderboardDataRequest
    {
        string shortCode;
        long entryCount;

        public LeaderboardDataRequest SetLeaderboardShortCode(string value) { shortCode = value; return this; }
        public LeaderboardDataRequest SetEntryCount(long value) { entryCount = value; return this; }

        public void Send(Action<LeaderboardDataResponse> callback)
        {
            // No error is ever set here, so an unknown short code gives an empty list, where
            // GameSparks refuses a leaderboard that is not configured.
            LeaderboardDataResponse response = new LeaderboardDataResponse { Data = Server.Board(shortCode, entryCount) };
            UnityEngine.EngineHost.Post(() => callback(response));
        }
    }
}
