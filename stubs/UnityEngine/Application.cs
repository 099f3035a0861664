// Stand-in for the Unity engine: Application, Debug (to the console), PlayerPrefs (a file under persistentDataPath), Screen, SystemInfo, Input (one finger that the start moves).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20 }
	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void Logged(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}

		public static string persistentDataPath => Player.PersistentDataPath;
		public static string streamingAssetsPath => Path.Combine(Player.ResourcesRoot, "StreamingAssets");
		/// <summary>
		/// Always Linux, whatever the host; Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isPlaying => true;
		/// <summary>
		/// Does nothing here, while Unity opens the URL with the platform's default handler.
		/// </summary>
		public static void OpenURL(string url) { }
	}

	public static class Debug
	{
		public static bool isDebugBuild => true;
		static void Write(LogType type, object message)
		{
			var text = message?.ToString() ?? "Null";
			var line = (type == LogType.Log ? "" : type + ": ") + text;
			if (type == LogType.Log) Console.Out.WriteLine(line); else Console.Error.WriteLine(line);
			Application.Logged(text, type == LogType.Exception || type == LogType.Error ? Environment.StackTrace : "", type);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, JsonElement> cache;
		static string FilePath => Path.Combine(Player.PersistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, JsonElement> Data
		{
			get
			{
				if (cache == null)
				{
					cache = new Dictionary<string, JsonElement>();
					if (File.Exists(FilePath))
						try { cache = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? cache; }
						catch (JsonException) { }
				}
				return cache;
			}
		}
		/// <summary>
		/// Each set rewrites the whole file at once; Unity keeps changes in memory until Save is
		/// called or the application quits.
		/// </summary>
		static void Set(string key, object value) { Data[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// These values are fixed or taken from the host, such as the machine name standing as the
		/// device ID; Unity reads them from the device.
		/// </summary>
		public static string deviceUniqueIdentifier => Environment.MachineName;
		public static string deviceModel => "PC";
		public static string deviceName => Environment.MachineName;
		public static string operatingSystem => Environment.OSVersion.ToString();
		public static string processorType => "x86_64";
		public static int processorCount => Environment.ProcessorCount;
		public static int processorFrequency => 0;
		public static int systemMemorySize => 4096;
		public static int graphicsMemorySize => 1024;
		public static string graphicsDeviceName => "None";
	}

	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { Escape = 27, C = 99, I = 105, U = 117, LeftShift = 304 }

	public static class Input
	{
		// A desktop player: the finger is mouse button 0 and there are no touches.
		public static Vector3 mousePosition => Finger.position;
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static bool GetMouseButton(int button) { return button == 0 && (Finger.held || GetMouseButtonDown(0)); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Finger.downFrame == Time.frameCount; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Finger.upFrame == Time.frameCount; }
		/// <summary>
		/// Always false, because no keyboard is read here, unlike Unity.
		/// </summary>
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
	}

	// The player's finger, put down, moved and lifted between frames; what it rests on is what a raycast from it hits. The floor point
	// under it starts where that object stands and follows its moves (the screen's x along the world's x, its y along z, 100 pixels a unit).
	public static class Finger
	{
		const float PixelsPerUnit = 100f;
		internal static Vector3 position;
		internal static Vector3 floorPoint;
		internal static bool held;
		internal static int downFrame = -1, upFrame = -1;
		internal static GameObject on;

		public static void Down(Vector2 at, GameObject onObject)
		{
			position = at; on = onObject; held = true; downFrame = Time.frameCount;
			floorPoint = onObject == null ? Vector3.zero : new Vector3(onObject.transform.position.x, 0f, onObject.transform.position.z);
		}
		public static void MoveTo(Vector2 to)
		{
			floorPoint += new Vector3(to.x - position.x, 0f, to.y - position.y) / PixelsPerUnit;
			position = to;
		}
		public static void Up() { held = false; upFrame = Time.frameCount; }
	}
}
