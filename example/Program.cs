/*
 * Drives the example from standard input. Main may take the host's system language from its first
 * argument, registers the scenes, loads "Menu" and runs one frame. It then hands each input line
 * to Run until input ends or a quit command comes. Run acts on an active object found by Find, or
 * on the engine host, and then runs one frame. Show builds a text snapshot of the scene.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using RENLEZA.UI;
using RENLEZA.UI.Nodes;

/// <summary>
/// The example host: does Unity's part (loads the scenes the game asks for and runs frames) and
/// reads one command a line from standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Enum.Parse throws unless the argument names a SystemLanguage member, such as "French".
        if (args.Length > 0)
            EngineHost.SystemLanguage = Enum.Parse<SystemLanguage>(args[0]);
        Scenes.Register();
        Application.LoadLevel("Menu");
        // One frame runs before the first command so that the menu scene's objects have started.
        EngineHost.Frame();
        string line;
        // ReadLine returns null at end of input, which ends the loop just as a quit does.
        while ((line = Console.ReadLine()) != null)
        {
            if (!Run(line))
                break;
        }
        return 0;
    }

    /// <summary>Carries out one command; false on quit.</summary>
    public static bool Run(string line)
    {
        // Empty entries are dropped, so "click   PlayButton" gives two parts and a blank line
        // gives none.
        string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0)
            return true;
        switch (p[0])
        {
            case "click":
                // Each command that takes arguments expects them to be there; a bare "click"
                // throws on p[1]. The click runs the trigger's onClick delegates directly instead
                // of going through a touch.
                UIEventTrigger trigger = Find(p[1])?.GetComponent<UIEventTrigger>();
                if (trigger != null)
                    EventDelegate.Execute(trigger.onClick);
                break;
            case "tap":
                // Tap coordinates go through Number, so they are read with the invariant culture.
                EngineHost.Touch(Number(p[1]), Number(p[2]));
                break;
            case "key":
                EngineHost.KeyDown(Enum.Parse<KeyCode>(p[1]));
                break;
            case "slide":
                UISlider slider = Find(p[1])?.GetComponent<UISlider>();
                if (slider != null)
                    slider.value = Number(p[2]);
                break;
            case "center":
                GameObject item = Find(p[1]);
                if (item != null)
                    item.transform.parent.GetComponent<UICenterOnChild>().CenterOn(item.transform);
                break;
            case "wait":
                // "wait" and "show" return early and skip the extra frame below; "wait" runs its
                // own number of frames instead.
                EngineHost.RunFrames(int.Parse(p[1]));
                return true;
            case "show":
                Console.Write(Show());
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + p[0]);
                return true;
        }
        // Only click, tap, key, slide and center reach this point; one frame runs so that their
        // effect shows up.
        EngineHost.Frame();
        return true;
    }

    static float Number(string text)
    {
        // With the invariant culture, "0.5" means one half on any machine locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>The active scene object of that name, or null with a message.</summary>
    public static GameObject Find(string name)
    {
        // This takes the first active match in the host's object order, so an inactive object with
        // the same name is passed over.
        GameObject go = EngineHost.SceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        if (go == null)
            Console.WriteLine("no active object " + name);
        return go;
    }

    /// <summary>The scene, the active menu node, the gold, the music, every active label and what OnGUI drew.</summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("scene: " + Application.loadedLevelName);
        Menu menu = Menu.instance;
        // "-" stands in when there is no menu or no current node.
        text.AppendLine("node: " + (menu != null && menu.currentNode != null ? menu.currentNode.name : "-"));
        text.AppendLine("gold: " + Gold.gold);
        // The first MusicPlayer found supplies the AudioSource; its line is written only while it
        // is playing.
        AudioSource music = EngineHost.SceneObjects.Select(o => o.GetComponent<MusicPlayer>()).FirstOrDefault(m => m != null)?.GetComponent<AudioSource>();
        if (music != null && music.isPlaying)
            text.AppendLine("music: " + music.clip.name + " at volume " + music.volume.ToString(CultureInfo.InvariantCulture));
        foreach (GameObject go in EngineHost.SceneObjects.Where(o => o.activeInHierarchy))
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null)
                text.AppendLine(go.name + ": " + label.text);
            TextMesh mesh = go.GetComponent<TextMesh>();
            // A TextMesh whose parent is a LevelButton3D is a map marker's number. It prints as,
            // for example, "level 3: open, stars 2", counting only the active stars.
            LevelButton3D marker = go.transform.parent != null ? go.transform.parent.GetComponent<LevelButton3D>() : null;
            if (mesh != null && marker != null)
                text.AppendLine("level " + mesh.text + ": " + (marker.availableObj.activeSelf ? "open" : "locked")
                    + ", stars " + marker.stars.Count(s => s.activeSelf));
        }
        if (EngineHost.GuiText.Length > 0)
            text.AppendLine("OnGUI: " + EngineHost.GuiText.Replace("\n", " | "));
        return text.ToString();
    }
}
