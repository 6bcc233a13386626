using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using RENLEZA;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example host does, on fresh player prefs, and drives it with the host's commands.
/// </summary>
public static class Game
{
    public static readonly StringBuilder Log = new StringBuilder();

    public static void Start(string scene = "Menu", int frames = 1)
    {
        EngineHost.PlayerPrefsPath = Path.GetTempFileName();
        EngineHost.Reset();
        // Fresh prefs: the statics that cache them are read again, as in a new run.
        const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static;
        typeof(LevelStats).GetMethod("Init", hidden).Invoke(null, null);
        typeof(UserSettings).GetField("soundVolume", hidden).SetValue(null, PlayerPrefs.GetFloat("SoundVolume", 1f));
        typeof(UserSettings).GetField("musicVolume", hidden).SetValue(null, PlayerPrefs.GetFloat("MusicVolume", 0.5f));
        typeof(LevelLoadingController).GetProperty("CurrentSingleLevel").SetValue(null, 0);
        LevelLoadingController.NextSingleLevel = 0;
        Log.Clear();
        EngineHost.Output = line => Log.AppendLine(line);
        Scenes.Register();
        Application.LoadLevel(scene);
        Wait(frames);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    public static void Wait(int frames)
    {
        EngineHost.RunFrames(frames);
    }

    public static GameObject Find(string name)
    {
        return Program.Find(name);
    }

    public static T Get<T>(string name) where T : Component
    {
        return Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<UILabel>(name).text;
    }
}
