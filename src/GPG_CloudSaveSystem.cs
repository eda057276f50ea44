using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// The player's coin balance in their Google Play saved games, read and written.
/// </summary>
public class GPG_CloudSaveSystem
{
    const string coinsSave = "flipCoins";

    /// <summary>
    /// Reads the saved balance into the coins and shows it; loadingCoins is cleared once the read
    /// is over, whatever its outcome.
    /// </summary>
    public void LoadFromCloud()
    {
        open((game) => {
            if (game == null)
            {
                GlobalScript.loadingCoins = false;
                return;
            }
            PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, (readStatus, data) => {
                int coins;
                if (readStatus == SavedGameRequestStatus.Success && int.TryParse(System.Text.Encoding.UTF8.GetString(data), out coins))
                {
                    GlobalScript.flipCoins = coins;
                }
                GlobalScript.refreshShownFlipCoins();
                GlobalScript.loadingCoins = false;
            });
        });
    }

    /// <summary>Writes the balance to the saved game that LoadFromCloud reads.</summary>
    public void SaveToCloud()
    {
        open((game) => {
            if (game == null) return;
            byte[] data = System.Text.Encoding.UTF8.GetBytes(GlobalScript.flipCoins.ToString());
            PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, new SavedGameMetadataUpdate.Builder().Build(), data, (commitStatus, saved) => {
                if (commitStatus != SavedGameRequestStatus.Success) { Debug.Log("FLIPIT - could not save the coins : " + commitStatus); }
            });
        });
    }

    /// <summary>Opens the coins' saved game and hands it on, or null when it could not be opened.</summary>
    static void open(System.Action<ISavedGameMetadata> opened)
    {
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(coinsSave, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, (openStatus, game) => {
            if (openStatus != SavedGameRequestStatus.Success)
            {
                Debug.Log("FLIPIT - could not open the saved coins : " + openStatus);
                game = null;
            }
            opened(game);
        });
    }
}
