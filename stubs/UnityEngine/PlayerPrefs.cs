// Stand-in of the Unity engine's PlayerPrefs: values kept in memory, read from a plain text file in the
// working directory at first use and written back there by Save().
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string path = "playerprefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value.ToString();

        public static string GetString(string key) => Values.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value) => Values[key] = value;

        public static void DeleteAll() => values = new Dictionary<string, string>();

        public static void Save() => File.WriteAllLines(path, Values.Select(pair => pair.Key + "\t" + pair.Value));
    }
}
