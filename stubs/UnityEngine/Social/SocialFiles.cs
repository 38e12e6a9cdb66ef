// Stand-in for the servers behind Unity's Social, Google Play Games and Game Center: scores and achievements kept in GAME_CLOUD_DIR (default persistentDataPath/social) as *.json; replies come in the next frame.
// The services' files outlive the device's: a reinstall (a new GAME_DATA_DIR) with the same GAME_CLOUD_DIR finds them.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine.SocialPlatforms
{
    internal static class SocialFiles
    {
        internal class Achievement { public double percent; public int steps; }

        internal static string PlayerId { get { string v = Environment.GetEnvironmentVariable("GAME_PLAYER_ID"); return string.IsNullOrEmpty(v) ? "local-player" : v; } }
        internal static string Dir { get { string v = Environment.GetEnvironmentVariable("GAME_CLOUD_DIR"); return string.IsNullOrEmpty(v) ? Path.Combine(Application.persistentDataPath, "social") : v; } }

        internal static T Load<T>(string path) where T : new()
        {
            path = Path.Combine(Dir, path);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : new T();
        }
        internal static void Save(string path, object o)
        {
            path = Path.Combine(Dir, path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(o, Formatting.Indented));
        }

        // scores.json: leaderboard -> player -> best score (larger is better)
        internal static Dictionary<string, Dictionary<string, long>> Scores() { return Load<Dictionary<string, Dictionary<string, long>>>("scores.json"); }
        internal static bool AddScore(string board, long score)
        {
            var all = Scores();
            Dictionary<string, long> b;
            if (!all.TryGetValue(board, out b)) all[board] = b = new Dictionary<string, long>();
            long old;
            if (!b.TryGetValue(PlayerId, out old) || score > old) { b[PlayerId] = score; Save("scores.json", all); }
            return true;
        }
        // The player's best score and rank (1 = top) on a board, or false if the player has none.
        internal static bool Best(string board, out long score, out int rank)
        {
            Dictionary<string, long> b;
            score = 0; rank = 0;
            if (!Scores().TryGetValue(board, out b) || !b.TryGetValue(PlayerId, out score)) return false;
            rank = 1;
            foreach (long s in b.Values) if (s > score) rank++;
            return true;
        }

        // achievements.json: player -> achievement -> progress
        internal static Dictionary<string, Achievement> Achievements()
        {
            Dictionary<string, Achievement> a;
            return Load<Dictionary<string, Dictionary<string, Achievement>>>("achievements.json").TryGetValue(PlayerId, out a) ? a : new Dictionary<string, Achievement>();
        }
        internal static Achievement GetAchievement(string id)
        {
            Achievement a;
            return Achievements().TryGetValue(id, out a) ? a : new Achievement();
        }
        static bool SetAchievement(string id, Achievement a)
        {
            var all = Load<Dictionary<string, Dictionary<string, Achievement>>>("achievements.json");
            if (!all.ContainsKey(PlayerId)) all[PlayerId] = new Dictionary<string, Achievement>();
            all[PlayerId][id] = a;
            Save("achievements.json", all);
            return true;
        }
        // Progress never goes back, as on the services.
        internal static bool SetPercent(string id, double percent)
        {
            var a = GetAchievement(id);
            a.percent = Math.Min(100, Math.Max(a.percent, percent));
            return SetAchievement(id, a);
        }
        internal static bool AddSteps(string id, int steps)
        {
            var a = GetAchievement(id);
            a.steps += steps;
            return SetAchievement(id, a);
        }

        internal static void Show(string what, object content) { Debug.Log("[Social] UI shown for " + what + ": " + JsonConvert.SerializeObject(content)); }
        internal static void ShowBoard(string board)
        {
            var all = Scores();
            Dictionary<string, long> b;
            Show(board == null ? "leaderboards" : "leaderboard " + board, board == null ? (object)all : all.TryGetValue(board, out b) ? b : null);
        }

        static List<Action> queue;
        internal static void Later(Action a)
        {
            if (queue == null) { queue = new List<Action>(); EngineLoop.FrameStarted += Run; EngineLoop.Resetting += queue.Clear; }
            queue.Add(a);
        }
        internal static void Reply(Action<bool> callback, bool ok) { if (callback != null) Later(() => callback(ok)); }
        static void Run()
        {
            var now = queue.ToArray();
            queue.Clear();
            foreach (var a in now) a();
        }
    }
}
