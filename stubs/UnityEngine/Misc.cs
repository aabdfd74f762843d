// Stand-in for the Unity engine: PlayerPrefs, Resources, Application, Debug, Random, WWW and AndroidJavaProxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        // Host.PrefsFile: forgets the values held, then reads the file (when there is one)
        internal static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('\t');
                if (f.Length != 3) continue;
                string key = Unescape(f[1]), v = Unescape(f[2]);
                values[key] = f[0] == "i" ? int.Parse(v) : (object)v;
            }
        }

        public static void Save()
        {
            if (file == null) return;
            var sb = new StringBuilder();
            foreach (var kv in values)
            {
                string type = kv.Value is int ? "i" : "s";
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, sb.ToString());
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>For the host's look: every key and value, one a line, sorted by key.</summary>
        public static string Dump()
        {
            var keys = new List<string>(values.Keys);
            keys.Sort(StringComparer.Ordinal);
            return string.Join("\n", keys.ConvertAll(k => k + " = " + values[k]));
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static bool HasKey(string key) => values.ContainsKey(key);
    }

    public static class Resources
    {
        // a TextAsset from Resources/<path>.xml beside the game assembly; null when there is none
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Any other requested type gives null, unlike Unity, which loads every asset type
            // stored under a Resources folder.
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            if (!File.Exists(file)) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    }

    public static class Application
    {
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static ulong state;
        static Random() => InitState(0);

        /// <summary>
        /// A given seed yields a different sequence from Unity's Random, so seeded results will not
        /// match the engine.
        /// </summary>
        public static void InitState(int seed)
        {
            ulong z = (ulong)(uint)seed + 0x9E3779B97F4A7C15UL;
            z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
            z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
            state = (z ^ (z >> 31)) | 1UL;
        }

        static uint Next()
        {
            state ^= state >> 12;
            state ^= state << 25;
            state ^= state >> 27;
            return (uint)((state * 0x2545F4914F6CDD1DUL) >> 32);
        }

        // 0 to 1, both included
        public static float value => (Next() >> 8) / 16777215f;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive == minInclusive) return minInclusive;
            long span = (long)maxExclusive - minInclusive;
            long r = (long)(Next() % (ulong)Math.Abs(span));
            return (int)(span > 0 ? minInclusive + r : minInclusive - r);
        }

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    var v = new Vector2(value * 2f - 1f, value * 2f - 1f);
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f);
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }

    // no network here: a request ends at once with an error
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url) { this.url = url; }
        public string url { get; }
        public bool isDone => true;
        public string error => "no network";
        public string text => "";
        public override bool keepWaiting => false;
    }

    /// <summary>
    /// Only keeps the interface name; calls from Java never reach C# methods here, unlike Unity on
    /// Android.
    /// </summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
