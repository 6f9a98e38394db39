// Stand-in for the Unity engine's application services: Application, AsyncOperation, PlayerPrefs,
// Resources, Debug, Time, Screen, SystemInfo and Input (which the host sets through Player).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, OSXEditor, IPhonePlayer, Android, WindowsPlayer }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Serbian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
		ChineseTraditional, Unknown
	}

	public static class Application
	{
		/// <summary>
		/// Unity's persistentDataPath cannot be set; this stub lets the host set it and starts it
		/// under the temp folder.
		/// </summary>
		static string dataPath = Path.Combine(Path.GetTempPath(), "WelnoVan");
		/// <summary>A folder that exists, as on the device.</summary>
		public static string persistentDataPath { get { Directory.CreateDirectory(dataPath); return dataPath; } set { dataPath = value; } }
		/// <summary>
		/// These are fields the host may set, unlike Unity's read-only properties; Reset puts back
		/// English and Android.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		internal static void Reset()
		{
			systemLanguage = SystemLanguage.English;
			platform = RuntimePlatform.Android;
			loadedLevelName = null;
			loadedLevel = 0;
		}

		/// <summary>The level is loaded at the end of the frame.</summary>
		public static void LoadLevel(string name) { Player.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Player.LoadAsync(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return Player.LoadAsync(Player.LevelName(index)); }

		/// <summary>
		/// Only recorded in Player.OpenedURLs; Unity opens the URL.
		/// </summary>
		public static void OpenURL(string url) { Player.OpenedURLs.Add(url); }
		/// <summary>
		/// Only sets a flag; Unity ends the player.
		/// </summary>
		public static void Quit() { Player.QuitRequested = true; }
	}

	/// <summary>A level loading over a few frames; while allowSceneActivation is false it stops at 0.9.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal readonly string level;
		internal AsyncOperation(string level) { this.level = level; }
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
		public int priority;
	}

	/// <summary>Kept in memory; Save writes them to a file under persistentDataPath, read back on first use.</summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data {
			get {
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return store;
			}
		}

		internal static void Clear() { store = null; }

		public static int GetInt(string key, int defaultValue = 0) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Data.ints[key] = value; }
		public static void SetString(string key, string value) { Data.strings[key] = value; }
		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}
	}

	public class TextAsset : Object
	{
		readonly string content;
		internal TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public static class Resources
	{
		/// <summary>A TextAsset from Resources/&lt;path&gt;.txt beside the built assembly, null when missing.</summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Only a .txt file gives an asset, and only as a TextAsset; any other type gives null,
			// unlike Unity, which loads the asset of the asked type.
			if (!File.Exists(file) || !type.IsAssignableFrom(typeof(TextAsset))) return null;
			return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard error, not to Unity's console.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen
	{
		/// <summary>
		/// Fields the host may set, with a fixed default size, unlike Unity, where they are
		/// read-only and come from the device.
		/// </summary>
		public static int width = 480, height = 800;
		public static float dpi = 240;
		public static bool fullScreen = true;
		internal static void Reset() { width = 480; height = 800; dpi = 240; fullScreen = true; }
	}

	public static class SystemInfo
	{
		internal const string DefaultModel = "Generic Android phone";
		public static string deviceModel = DefaultModel;
	}

	public enum KeyCode { None, Escape, Return, Space, Backspace }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
	}

	/// <summary>What the host set for this frame; keys, clicks and touches last one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseUp, mouseHeld;
		internal static List<Touch> touchList = new List<Touch>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool multiTouchEnabled = true;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>"Fire1" is the left mouse button.</summary>
		public static bool GetButtonDown(string button) { return button == "Fire1" && mouseDown; }
		public static bool GetButtonUp(string button) { return button == "Fire1" && mouseUp; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && (mouseHeld || mouseDown); }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }

		internal static void EndFrame()
		{
			keysDown.Clear();
			mouseDown = mouseUp = false;
			touchList.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			mouseHeld = false;
			mousePosition = Vector3.zero;
			multiTouchEnabled = true;
		}
	}
}
