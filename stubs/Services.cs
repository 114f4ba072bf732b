// Stand-in for the Unity engine's static services: time, input (set by the host), saved
// preferences (kept in memory; the host may load and save them from a file), levels, screen,
// quality, render and audio settings. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, levelStart;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float time => (float)now;
		public static float timeSinceLevelLoad => (float)(now - levelStart);
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), tapped = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		/// <summary>
		/// A key name the host never pressed gives false here, unlike Unity, which throws for a key
		/// name it does not know.
		/// </summary>
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
		/// <summary>
		/// An axis the host never set reads 0 here, unlike Unity, which throws for an axis that is
		/// not set up, and there is no smoothing, so GetAxisRaw returns the same value.
		/// </summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
		public static float GetAxisRaw(string name) => GetAxis(name);
		public static bool anyKeyDown => down.Count > 0;

		/// <summary>Host: a key, button or "mouse N" goes down and up within the next frame.</summary>
		public static void Press(string name) { Hold(name); tapped.Add(name); }
		/// <summary>Host: goes down in the next frame and stays held until released.</summary>
		public static void Hold(string name) { down.Add(name); held.Add(name); }
		public static void Release(string name) => held.Remove(name);
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void Reset() { held.Clear(); down.Clear(); tapped.Clear(); axes.Clear(); mousePosition = default; }

		internal static void EndFrame()
		{
			down.Clear();
			held.ExceptWith(tapped);
			tapped.Clear();
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();

		/// <summary>Host: reads preferences saved by Save, one "key, kind, value" line each, tab-separated.</summary>
		public static void Load(string path)
		{
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
					: parts[1] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
		}

		public static void Save(string path) =>
			File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values that no window changes, unlike Unity, which reports the actual
		/// size of the screen or window.
		/// </summary>
		public static int width = 1024, height = 768;
		public static bool fullScreen;
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
	}

	public static class RenderSettings
	{
		public static float fogDensity;
		public static Color fogColor, ambientLight;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
