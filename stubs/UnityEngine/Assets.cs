// Stand-in for the Unity engine (UnityEngine): Resources, TextAsset, audio, PlayerPrefs, renderers, Material, Texture and TextMesh.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    // Assets are the files under Resources/ next to the program; the path is relative, without extension.
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        static IEnumerable<string> Files() => Directory.Exists(Root)
            ? Directory.GetFiles(Root, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal)
            : Enumerable.Empty<string>();
        static string Key(string file) => Path.ChangeExtension(Path.GetRelativePath(Root, file), null).Replace('\\', '/');

        public static Object Load(string path)
        {
            string file = Files().FirstOrDefault(f => string.Equals(Key(f), path, StringComparison.OrdinalIgnoreCase));
            return file == null ? null : Get(file);
        }

        public static Object[] LoadAll(string path) =>
            Files().Where(f => path == "" || Key(f).StartsWith(path.TrimEnd('/') + "/", StringComparison.OrdinalIgnoreCase)).Select(Get).ToArray();

        static Object Get(string file)
        {
            if (cache.TryGetValue(file, out Object o)) return o;
            string name = Path.GetFileNameWithoutExtension(file);
            if (Path.GetExtension(file).ToLowerInvariant() == ".wav") o = new AudioClip(name, WavLength(File.ReadAllBytes(file)));
            else o = new TextAsset(File.ReadAllText(file)) { name = name };
            return cache[file] = o;
        }

        // Seconds of sound in a RIFF file: the data chunk's size over the format chunk's byte rate.
        static float WavLength(byte[] b)
        {
            int byteRate = 0, data = 0;
            for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4) + (BitConverter.ToInt32(b, i + 4) & 1))
            {
                string id = Encoding.ASCII.GetString(b, i, 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(b, i + 16);
                if (id == "data") { data = BitConverter.ToInt32(b, i + 4); break; }
            }
            return byteRate > 0 ? (float)data / byteRate : 0f;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        internal TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public class AudioClip : Object
    {
        public float length { get; }
        internal AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>
    /// Makes no sound: isPlaying only checks whether the host clock has reached the end time that
    /// Play or PlayOneShot worked out from the clip's length, while Unity actually plays the audio.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float endsAt = -1f;

        public bool isPlaying => EngineHost.clock < endsAt;
        public void Play() => endsAt = clip ? EngineHost.clock + clip.length : -1f;
        public void Stop() => endsAt = -1f;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip) endsAt = Mathf.Max(endsAt, EngineHost.clock + clip.length); }

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            var s = (AudioSource)src;
            clip = s.clip; volume = s.volume;
        }
    }

    // Kept in memory and written to EngineHost.PlayerPrefsPath as "key<TAB>int|float<TAB>value" lines.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (File.Exists(EngineHost.PlayerPrefsPath))
                    foreach (string line in File.ReadAllLines(EngineHost.PlayerPrefsPath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        data[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
                    }
                return data;
            }
        }

        internal static void Reload() => data = null;

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        /// <summary>
        /// Every SetInt, SetFloat and DeleteAll rewrites the file at once, while Unity keeps
        /// changes in memory until Save or quitting.
        /// </summary>
        public static void SetInt(string key, int value) { Data[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Data[key] = value; Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }

        public static void Save() => File.WriteAllLines(EngineHost.PlayerPrefsPath,
            Data.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    public class Material : Object
    {
        internal static readonly Material Default = new Material("Default-Diffuse");
        public Material(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        Material[] materials = new Material[0];
        public bool enabled = true;

        public Material sharedMaterial
        {
            get => materials.Length > 0 ? materials[0] : null;
            set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; }
        }
        /// <summary>
        /// Reads and writes the shared material itself, unlike Unity, where reading material gives
        /// this renderer its own copy.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
        public Material[] sharedMaterials { get => (Material[])materials.Clone(); set => materials = (Material[])value.Clone(); }

        internal override void CopyFrom(Component src)
        {
            var s = (Renderer)src;
            enabled = s.enabled; materials = (Material[])s.materials.Clone();
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        /// <summary>
        /// Returns the assigned mesh itself, unlike Unity, where reading mesh gives this filter its
        /// own copy of a shared mesh.
        /// </summary>
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
        internal override void CopyFrom(Component src) => mesh = ((MeshFilter)src).mesh;
    }

    public class TextMesh : Component
    {
        public string text;
        internal override void CopyFrom(Component src) => text = ((TextMesh)src).text;
    }
}
