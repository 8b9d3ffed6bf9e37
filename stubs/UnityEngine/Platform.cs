// Stand-in for Unity's UnityEngine API (the engine cannot be had here): Time, Debug, Screen, Application, PlayerPrefs, Resources, Input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float time => (float)now;
		public static float deltaTime { get; private set; }
		internal static int frameCount { get; private set; }

		internal static void advance(float dt)
		{
			frameCount++;
			deltaTime = dt;
			now += deltaTime;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		internal static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
		public static float dpi = 400;
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
		Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
		Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public static string identifier = "com.DefaultCompany.Game";
		/// <summary>
		/// The language comes from the UNITY_SYSTEM_LANGUAGE environment variable, falling back to
		/// English when it is unset or unknown.
		/// </summary>
		public static SystemLanguage systemLanguage =>
			Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;
		/// <summary>
		/// The URL is only printed to standard output in this stub, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		internal static string path
		{
			get { string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); return string.IsNullOrEmpty(p) ? "playerprefs.prefs" : p; }
		}

		static Dictionary<string, object> data
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (!File.Exists(path)) return prefs;
				foreach (string line in File.ReadAllLines(path))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string v = unescape(p[2]);
					prefs[unescape(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : v;
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue) => data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => data.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => data[key] = value;
		public static void SetFloat(string key, float value) => data[key] = value;
		public static void SetString(string key, string value) => data[key] = value ?? "";
		public static void DeleteAll() => data.Clear();

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in data)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(escape(kv.Key)).Append('\t').Append(escape(v)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}

		static string escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string unescape(string s)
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
	}

	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			// Only TextAsset loads work here; any other requested type gives null, unlike Unity,
			// which loads other asset types.
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path), dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0])) { name = Path.GetFileName(full) };
		}
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		public static int touchCount => current.Length;
		public static Touch GetTouch(int index) => current[index];
		public static Vector3 mousePosition { get; set; }

		public static void setTouches(params Touch[] touches)
		{
			current = touches ?? new Touch[0];
			if (current.Length > 0) mousePosition = current[0].position;
		}
	}
}
