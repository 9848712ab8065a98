// A stand-in of the Unity engine: attributes, Time, Debug, Application, PlayerPrefs, Input, QualitySettings, Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	public class PropertyAttribute : Attribute { }
	public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	public sealed class TextAreaAttribute : PropertyAttribute
	{
		public readonly int minLines, maxLines;
		public TextAreaAttribute() : this(3, 3) { }
		public TextAreaAttribute(int minLines, int maxLines) { this.minLines = minLines; this.maxLines = maxLines; }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; }
		public static float time { get; private set; }
		public static float timeScale { get; set; }
		/// <summary>
		/// Advances only when the host ticks, by the unscaled step; Unity's realtimeSinceStartup
		/// follows the wall clock instead.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }

		static Time() { Reset(); }

		internal static void Reset()
		{
			deltaTime = StandInHost.FrameTime;
			fixedDeltaTime = StandInHost.FrameTime;
			time = 0;
			realtimeSinceStartup = 0;
			timeScale = 1;
		}

		internal static void Tick(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Always true in this stub; in Unity it is true only in the editor and in development
		/// builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { StandInHost.Print("[Log] " + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { StandInHost.Print("[Warning] " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { StandInHost.Print("[Error] " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { StandInHost.LogException(exception); }
	}


	public static class Application
	{
		/// <summary>
		/// Here this is the process's working folder; Unity gives a per-app data folder chosen by
		/// the platform.
		/// </summary>
		public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }

		/// <summary>
		/// Only prints here; Unity's Quit closes the player, though not in the editor.
		/// </summary>
		public static void Quit() { StandInHost.Print("[Application] Quit"); }

		// No browser here: the address is printed.
		public static void OpenURL(string url) { StandInHost.Print("[Application] OpenURL " + url); }

		public static AsyncOperation LoadLevelAsync(string name) { return StandInHost.LoadLevelAsync(name); }
	}

	// A real store, written through to a file in the working folder and read back at start.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3) continue;
							string key = Unescape(parts[1]), value = Unescape(parts[2]);
							if (parts[0] == "i") values[key] = int.Parse(value);
							else if (parts[0] == "f") values[key] = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
							else values[key] = value;
						}
					}
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		static void Write()
		{
			var sb = new StringBuilder();
			foreach (var pair in Values)
			{
				string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
				sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}

		/// <summary>
		/// Each change rewrites the whole file at once; Unity keeps changes in memory until Save or
		/// a normal quit writes them out.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Write(); }
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
		public static void DeleteAll() { Values.Clear(); Write(); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Menu = 319
	}

	// Keys come from the host: a key it pressed is down for one frame.
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return StandInHost.keysDown.Contains(key); }
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static int GetQualityLevel() { return level; }
		/// <summary>
		/// Only stores the index, and nothing else changes here, while Unity applies the settings
		/// of that level.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// A plain value with no effect here; Unity uses it to keep the device's screen from
		/// dimming or sleeping.
		/// </summary>
		public static int sleepTimeout { get; set; }
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset() : this("") { }
		public TextAsset(string text) { content = text ?? ""; }
		public string text { get { return content; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityEngine.VR
{
	public static class VRSettings { }
}
