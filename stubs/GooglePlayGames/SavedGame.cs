// Stand-in for Google Play Games saved games (GooglePlayGames.BasicApi.SavedGame): each game is savedgames/<player>/<name>.bin in the services' folder (SocialFiles.Dir), with its metadata in <name>.json.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged, UseManual, UseLastKnownGood, UseMostRecentlySaved }

    public interface ISavedGameMetadata
    {
    }

    public partial interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    public partial struct SavedGameMetadataUpdate
    {
        internal string description;
        internal TimeSpan? playedTime;

        public partial class Builder
        {
            SavedGameMetadataUpdate update;
            public Builder WithUpdatedDescription(string description) { update.description = description; return this; }
            public Builder WithUpdatedPlayedTime(TimeSpan playedTime) { update.playedTime = playedTime; return this; }
            public SavedGameMetadataUpdate Build() { return update; }
        }
    }

    class LocalSavedGame : ISavedGameMetadata
    {
        public string Filename { get; set; }
        public string Description { get; set; }
        public TimeSpan TotalTimePlayed { get; set; }
        internal string player;
        internal bool open;
    }

    // Only one device writes, so there are never conflicts to resolve; data source and strategy change nothing.
    class LocalSavedGameClient : ISavedGameClient
    {
        readonly PlayGamesPlatform platform;
        internal LocalSavedGameClient(PlayGamesPlatform p) { platform = p; }

        static string PathOf(string player, string name) { return Path.Combine("savedgames", player, name); }
        static LocalSavedGame Opened(ISavedGameMetadata m) { var g = m as LocalSavedGame; return g != null && g.open && g.player == SocialFiles.PlayerId ? g : null; }
        SavedGameRequestStatus Check(bool ok)
        {
            return !platform.IsAuthenticated() ? SavedGameRequestStatus.AuthenticationError : !platform.config.savedGames ? SavedGameRequestStatus.InternalError
                : ok ? SavedGameRequestStatus.Success : SavedGameRequestStatus.BadInputError;
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var st = Check(filename != null && Regex.IsMatch(filename, "^[a-zA-Z0-9._~-]{1,100}$"));
            LocalSavedGame g = null;
            if (st == SavedGameRequestStatus.Success)
            {
                g = SocialFiles.Load<LocalSavedGame>(PathOf(SocialFiles.PlayerId, filename + ".json"));
                g.Filename = filename;
                g.player = SocialFiles.PlayerId;
                g.open = true;
            }
            SocialFiles.Later(() => callback(st, g));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            var g = Opened(metadata);
            var st = Check(g != null);
            byte[] data = null;
            if (st == SavedGameRequestStatus.Success)
            {
                string file = Path.Combine(SocialFiles.Dir, PathOf(g.player, g.Filename + ".bin"));
                data = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
            }
            SocialFiles.Later(() => completedCallback(st, data));
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var g = Opened(metadata);
            var st = Check(g != null && updatedBinaryData != null);
            LocalSavedGame saved = null;
            if (st == SavedGameRequestStatus.Success)
            {
                g.open = false;
                saved = new LocalSavedGame { Filename = g.Filename, player = g.player,
                    Description = updateForMetadata.description ?? g.Description, TotalTimePlayed = updateForMetadata.playedTime ?? g.TotalTimePlayed };
                SocialFiles.Save(PathOf(g.player, g.Filename + ".json"), saved);
                File.WriteAllBytes(Path.Combine(SocialFiles.Dir, PathOf(g.player, g.Filename + ".bin")), updatedBinaryData);
            }
            SocialFiles.Later(() => callback(st, saved));
        }
    }
}
