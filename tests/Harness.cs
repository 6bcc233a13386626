using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;
using RENLEZA;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example host does and drives it with the host's commands.
/// </summary>
public static class Game
{
    public static readonly StringBuilder Log = new StringBuilder();

    /// <summary>A first run: fresh player prefs.</summary>
    public static void Start(string scene = "Menu", int frames = 1)
    {
        EngineHost.PlayerPrefsPath = Path.GetTempFileName();
        Restart(scene, frames);
    }

    /// <summary>A new run on the same player prefs: the statics that cache them read them again.</summary>
    public static void Restart(string scene = "Menu", int frames = 1)
    {
        EngineHost.Reset();
        const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static;
        typeof(LevelStats).GetField("isInited", hidden).SetValue(null, false);
        Reread(typeof(LevelStats));
        Reread(typeof(UserSettings));
        typeof(Player).GetField("_instance", hidden).SetValue(null, null);
        typeof(LevelLoadingController).GetProperty("CurrentSingleLevel").SetValue(null, 0);
        LevelLoadingController.NextSingleLevel = 0;
        Log.Clear();
        EngineHost.Output = line => Log.AppendLine(line);
        Scenes.Register();
        Application.LoadLevel(scene);
        Wait(frames);
    }

    // Runs a static constructor's body again (TypeInitializer.Invoke does not, once it has run).
    static void Reread(Type type)
    {
        DynamicMethod method = new DynamicMethod("cctor", null, null, type.Module, true);
        ILGenerator il = method.GetILGenerator();
        il.Emit(OpCodes.Call, type.TypeInitializer);
        il.Emit(OpCodes.Ret);
        ((Action)method.CreateDelegate(typeof(Action)))();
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
