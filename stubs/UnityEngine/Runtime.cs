// Stand-ins for Unity's runtime services: Time, Application, Screen, Input, Debug, Random,
// PlayerPrefs, Resources, scene loading, attributes and enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeDouble, unscaledTimeDouble;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float time { get { return (float)timeDouble; } }
		public static float unscaledTime { get { return (float)unscaledTimeDouble; } }
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			timeDouble = unscaledTimeDouble = 0;
			deltaTime = unscaledDeltaTime = 0;
			timeScale = 1f;
			frameCount = 0;
		}
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			timeDouble += deltaTime;
			unscaledTimeDouble += dt;
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	public static class Application
	{
		public static RuntimePlatform platform { get; private set; }
		public static SystemLanguage systemLanguage { get; private set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath { get; private set; } = ".";
		public static bool isPlaying { get { return true; } }

		internal static void Reset(string dataPath, RuntimePlatform p, SystemLanguage l)
		{
			Directory.CreateDirectory(dataPath);
			persistentDataPath = dataPath;
			platform = p;
			systemLanguage = l;
			targetFrameRate = -1;
		}
		/// <summary>
		/// Unity closes the player here; this stub only logs the call and sets a flag on Engine.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}
		/// <summary>
		/// Unity opens the address; here it is only logged and added to Engine.OpenedUrls.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
			Engine.OpenedUrls.Add(url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed screen size and density in this stub; Unity reports those of the actual display.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
		public static float dpi { get { return 326f; } }
		public static bool fullScreen { get; set; }
	}

	public enum KeyCode { None, Escape, Space, Return, Backspace, Menu, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string s = kind + Convert.ToString(message, CultureInfo.InvariantCulture);
			Engine.Log.Add(s);
			if (Engine.Echo) Console.WriteLine(s);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so each run draws the same numbers until InitState is called; Unity seeds
		/// from an arbitrary value at startup.
		/// </summary>
		static System.Random rng = new System.Random(0);
		public static void InitState(int seed) { rng = new System.Random(seed); }
		/// <summary>An int from min up to max, max excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>A float from min to max, both included.</summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	/// <summary>Kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int i = line.IndexOf('\t');
				if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
			}
		}
		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(FilePath, lines);
		}
		/// <summary>
		/// Each set writes the file at once, whereas Unity keeps changes in memory until Save is
		/// called or the application quits.
		/// </summary>
		static void Set(string key, string value) { values[key] = value; Save(); }
		public static void SetFloat(string key, float v) { Set(key, v.ToString("R", CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float def = 0f) { return values.TryGetValue(key, out string s) ? float.Parse(s, CultureInfo.InvariantCulture) : def; }
		public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
	}

	/// <summary>Assets under Resources/ beside the program: ScriptableObjects as JSON, sprites as placeholder files.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static T Load<T>(string path) where T : Object
		{
			string key = typeof(T).FullName + ":" + path;
			if (cache.TryGetValue(key, out Object o)) return (T)o;
			string file = Path.Combine(Root, path + ".json");
			if (!File.Exists(file)) return null;
			var asset = (T)JsonSerializer.Deserialize(File.ReadAllText(file), typeof(T), new JsonSerializerOptions { IncludeFields = true });
			asset.name = Path.GetFileName(path);
			cache[key] = asset;
			return asset;
		}

		public static T[] LoadAll<T>(string folder) where T : Object
		{
			var list = new List<T>();
			string dir = Path.Combine(Root, folder);
			// Unity loads assets of any type here; this stub returns an empty array for every type
			// but Sprite.
			if (typeof(T) != typeof(Sprite) || !Directory.Exists(dir)) return list.ToArray();
			var files = new List<string>(Directory.GetFiles(dir));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files) list.Add((T)(Object)Sprite.FromFile(f));
			return list.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(null); op.Finish(); return op; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal readonly string sceneName;
		internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }
		public bool allowSceneActivation { get; set; }
		public bool isDone { get; private set; }
		/// <summary>Loading is instant; progress stays at 0.9 until activation is allowed.</summary>
		public float progress { get { return isDone ? 1f : 0.9f; } }
		internal void Finish() { isDone = true; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Activation happens at the start of the first frame after allowSceneActivation is set.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation(sceneName) { allowSceneActivation = true };
			Engine.pendingLoads.Add(op);
			return op;
		}
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
	}
}
