using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Strings of the AppSettings language, read from the "Strings/Language" text resource of
/// key=value lines. A missing key returns the key.
/// </summary>
public static class Localizator
{
    static SystemLanguage language;
    static Dictionary<string, string> strings;

    public static string GetString(string key)
    {
        if (strings == null || language != AppSettings.Language)
        {
            Load(AppSettings.Language);
        }

        string value;
        return strings.TryGetValue(key, out value) ? value : key;
    }

    static void Load(SystemLanguage lang)
    {
        language = lang;
        strings = new Dictionary<string, string>();
        Object asset = Resources.Load("Strings/" + lang);
        if (asset == null) return;

        foreach (string line in asset.ToString().Split('\n'))
        {
            int i = line.IndexOf('=');
            if (i > 0) strings[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
        }
    }
}
