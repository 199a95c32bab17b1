// Stand-in for the Unity engine (not Unity's code): input, saved prefs and editor gizmos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { A, D, E, S, W }

    public static class Input
    {
        // The stand-in's own: the host sets the keys held and pressed and the left click before a frame;
        // presses and the click last that frame only. The mouse is at a screen point.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        public static bool click;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && click;

        public static float GetAxisRaw(string axisName) =>
            axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : Axis(KeyCode.W, KeyCode.S);

        static float Axis(KeyCode plus, KeyCode minus) => (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);
    }

    // Kept in memory and written by Save to PlayerPrefs.txt in the working directory, which is read at first use.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, string> data;

        static Dictionary<string, string> Data => data ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        internal static void Unload() => data = null;

        public static int GetInt(string key, int defaultValue = 0) =>
            Data.TryGetValue(key, out var text) && int.TryParse(text, out var value) ? value : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            Data.TryGetValue(key, out var text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Data[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Data[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void DeleteAll() => Data.Clear();
        public static void Save() => File.WriteAllLines(path, Data.Select(p => p.Key + "=" + p.Value));
    }

    // Stands in for the editor's drawing: prints what it draws.
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius) =>
            Console.WriteLine(string.Create(CultureInfo.InvariantCulture, $"Gizmos {color}: wire sphere at {center}, radius {radius}"));

        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"Gizmos {color}: line {from} to {to}");
    }
}
