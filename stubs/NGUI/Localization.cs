// Stand-in for NGUI's Localization: reads the key/language table (first row KEY,<language>...)
// and answers texts for the chosen language.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    static string[] languages = new string[0];
    static readonly Dictionary<string, string[]> table = new Dictionary<string, string[]>();
    static int column;
    static string current;

    public static string language
    {
        get { return current; }
        set
        {
            current = value;
            column = System.Math.Max(0, System.Array.IndexOf(languages, value));
            PlayerPrefs.SetString("Language", value);
        }
    }

    public static bool LoadCSV(byte[] bytes)
    {
        if (bytes == null) return false;
        List<List<string>> rows = ParseCsv(Encoding.UTF8.GetString(bytes));
        if (rows.Count == 0) return false;
        languages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
        table.Clear();
        for (int i = 1; i < rows.Count; i++)
        {
            if (rows[i].Count < 2 || rows[i][0].Length == 0) continue;
            table[rows[i][0]] = rows[i].GetRange(1, rows[i].Count - 1).ToArray();
        }
        language = current;
        return true;
    }

    /// <summary>An empty cell falls back to the first language; a missing key answers the key.</summary>
    public static string Get(string key)
    {
        if (!table.TryGetValue(key, out string[] values) || values.Length == 0) return key;
        string value = column < values.Length ? values[column] : string.Empty;
        if (string.IsNullOrEmpty(value)) value = values[0];
        return value.Replace("\\n", "\n");
    }

    static List<List<string>> ParseCsv(string text)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                else if (c == '"') quoted = false;
                else cell.Append(c);
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                row.Add(cell.ToString());
                cell.Clear();
                rows.Add(row);
                row = new List<string>();
            }
            else cell.Append(c);
        }
        if (cell.Length > 0 || row.Count > 0)
        {
            row.Add(cell.ToString());
            rows.Add(row);
        }
        return rows;
    }
}
