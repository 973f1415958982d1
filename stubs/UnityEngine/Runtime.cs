// Stand-in for Unity's runtime services that the game calls: time, screen, application, log,
// PlayerPrefs (kept in a plain text file in the working directory), URL escaping and the math
// types. Not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width;
        public static int height;

        /// <summary>
        /// Unity applies a resolution change only when the current frame ends; this stub changes
        /// width and height at once and ignores the fullscreen argument.
        /// </summary>
        public static void SetResolution(int _width, int _height, bool fullscreen)
        {
            width = _width;
            height = _height;
        }
    }

    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        // From the machine's culture: ja gives Japanese, everything else English.
        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
        }

        /// <summary>
        /// Unity hands the URL to the system to open; this stub only prints it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] kv = line.Split('=');
                            values[kv[0]] = int.Parse(kv[1]);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        /// <summary>
        /// Values reach the file only here; Unity also writes preferences when the application
        /// quits, but nothing in this stub saves them on exit.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(kv => kv.Key + "=" + kv.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        // Reads the file again, as a new run of the program would.
        public static void Reload() { values = null; }
    }

    public static class WWW
    {
        public static string EscapeURL(string s, Encoding e = null)
        {
            return HttpUtility.UrlEncode(s, e ?? Encoding.UTF8);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float _x, float _y) { x = _x; y = _y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            if (t < 0) t = 0;
            if (t > 1) t = 1;
            return a + (b - a) * t;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float _seconds) { seconds = _seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
