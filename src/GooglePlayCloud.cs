using System;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Guardado en la nube con las partidas guardadas de Google Play Games.
/// </summary>
public class GooglePlayCloud : SaveCloud {
    private const string TAG = "GooglePlayCloud";
    private const string SAVE_NAME = "savegame";

    private ISavedGameClient savedGame { get { return PlayGamesPlatform.Instance.SavedGame; } }

    public override void LoadData()
    {
        savedGame.OpenWithAutomaticConflictResolution(SAVE_NAME, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, OnOpenedToRead);
    }

    void OnOpenedToRead(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
            savedGame.ReadBinaryData(game, OnDataRead);
        else
            Logger.LogError(TAG, "No se pudo abrir la partida para leer: " + status);
    }

    void OnDataRead(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
            Singleton<CloudManager>.instance.CloudReadData(Encoding.UTF8.GetString(data));
        else
            Logger.LogError(TAG, "No se pudo leer la partida: " + status);
    }

    public override void WriteData(byte[] data, TimeSpan totalPlaytime)
    {
        Singleton<CloudManager>.instance.GameCloudSaved(true);
        savedGame.OpenWithAutomaticConflictResolution(SAVE_NAME, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
        {
            if (status != SavedGameRequestStatus.Success)
            {
                OnDataWritten(status, game);
                return;
            }
            SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder()
                .WithUpdatedPlayedTime(totalPlaytime)
                .WithUpdatedDescription("Saved at " + DateTime.Now)
                .Build();
            savedGame.CommitUpdate(game, update, data, OnDataWritten);
        });
    }

    void OnDataWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status != SavedGameRequestStatus.Success)
            Logger.LogError(TAG, "No se pudo guardar la partida: " + status);
        Singleton<CloudManager>.instance.GameCloudSaved(false);
    }
}
