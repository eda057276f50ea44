// Stand-in for Google Play Games for Unity (GooglePlayGames, GooglePlayGames.BasicApi and its
// SavedGame API), a sign-in service with a saved-games store: the configuration builder, the
// platform that Social signs in through, and the player's saved games, read and written, which
// the service keeps in PlayGamesPlatform.Cloud. A test's own call to PlayGamesPlatform.FailNextSignIn makes the
// next sign-in fail. Answers reach the game on the main thread at the start of the next frame.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        internal bool savedGames;

        public class Builder
        {
            bool savedGames;

            public Builder EnableSavedGames() { savedGames = true; return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { savedGames = savedGames }; }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }
    public enum SavedGameRequestStatus { Success = 1, AuthenticationError = -3, BadInputError = -4 }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    /// <summary>What a commit changes in a saved game's description besides its data: nothing the game sets.</summary>
    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser, ISavedGameClient
    {
        static PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration();
        static bool failNextSignIn;
        bool signedIn;

        /// <summary>The signed-in player's saved games, by file name, as the service holds them.</summary>
        public static Dictionary<string, byte[]> Cloud = new Dictionary<string, byte[]>();

        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        /// <summary>The next sign-in fails, as with no network or a refused account.</summary>
        public static void FailNextSignIn() { failNextSignIn = true; }

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            configuration = config;
            Instance = new PlayGamesPlatform();
        }

        /// <summary>Makes this the platform that Social signs in through.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = !failNextSignIn;
            failNextSignIn = false;
            bool result = signedIn;
            EngineHost.Post(() => callback(result));
        }

        public bool IsAuthenticated() { return signedIn; }

        /// <summary>The saved-games client, once saved games are enabled.</summary>
        public ISavedGameClient SavedGame { get { return configuration.savedGames ? this : null; } }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = signedIn ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError;
            Metadata metadata = signedIn ? new Metadata { Filename = filename } : null;
            EngineHost.Post(() => callback(status, metadata));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            byte[] data;
            if (!signedIn || metadata == null)
                EngineHost.Post(() => completedCallback(SavedGameRequestStatus.BadInputError, null));
            else
            {
                data = Cloud.TryGetValue(metadata.Filename, out byte[] saved) ? (byte[])saved.Clone() : new byte[0];
                EngineHost.Post(() => completedCallback(SavedGameRequestStatus.Success, data));
            }
        }

        /// <summary>Keeps the data as the saved game's new contents.</summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!signedIn || metadata == null)
                EngineHost.Post(() => callback(SavedGameRequestStatus.BadInputError, null));
            else
            {
                Cloud[metadata.Filename] = (byte[])updatedBinaryData.Clone();
                EngineHost.Post(() => callback(SavedGameRequestStatus.Success, metadata));
            }
        }

        class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
        }
    }
}
