// Stand-in for NGUI's Localization (Unity UI library): texts by key from Localization.csv (KEY,English,Spanish), per language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static partial class Localization
{
    public static Action onLocalize;
    static readonly Dictionary<string, string> codes = new Dictionary<string, string> { { "EN", "English" }, { "ES", "Spanish" } };
    static List<string[]> rows;
    static string current;
    static Dictionary<string, string> texts;

    // Takes a column name (English) or the game's Languages name (EN, ES); a change reloads the texts and tells the listeners.
    public static string language
    {
        get { Load(); return current; }
        set
        {
            if (current == value) return;
            current = value;
            texts = null;
            Load();
            if (onLocalize != null) onLocalize();
        }
    }

    public static string Get(string key)
    {
        if (string.IsNullOrEmpty(key)) return key;
        Load();
        return texts.TryGetValue(key, out string text) ? text : key;
    }

    static void Load()
    {
        if (texts != null) return;
        if (rows == null) rows = Parse(Find());
        texts = new Dictionary<string, string>();
        if (rows.Count == 0) return;
        string[] head = rows[0];
        string name = current != null && codes.TryGetValue(current.ToUpperInvariant(), out string n) ? n : current;
        int col = Math.Max(1, Array.FindIndex(head, h => h.Equals(name, StringComparison.OrdinalIgnoreCase)));
        if (current == null && head.Length > 1) current = head[1];
        for (int i = 1; i < rows.Count; i++)
            if (rows[i].Length > col && rows[i][0].Length > 0) texts[rows[i][0]] = rows[i][col];
    }

    static string Find()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "Localization.csv");
                if (File.Exists(path)) return File.ReadAllText(path, Encoding.UTF8);
            }
        return "";
    }

    // CSV: a field in double quotes may hold commas, line breaks and doubled quotes.
    static List<string[]> Parse(string csv)
    {
        var result = new List<string[]>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < csv.Length; i++)
        {
            char c = csv[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < csv.Length && csv[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n') i++;
                row.Add(field.ToString()); field.Clear();
                result.Add(row.ToArray()); row.Clear();
            }
            else field.Append(c);
        }
        if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); result.Add(row.ToArray()); }
        return result;
    }
}
