// Stand-in for Unity's runtime statics: Time, Application, Debug, Screen, SystemInfo, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, fixedTime, realtimeSinceStartup;
		public static float fixedDeltaTime = 0.02f, timeScale = 1f;
		public static int frameCount;
		/// <summary>
		/// This equals Time.time and does not restart on a level load, unlike Unity.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		public static float unscaledTime { get { return realtimeSinceStartup; } }
		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = fixedTime = realtimeSinceStartup = 0;
			fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isEditor { get { return false; } }

		/// <summary>UNITY_PERSISTENT_DATA_PATH points it elsewhere, so that tests and runs keep apart.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(int index) { EngineHost.LoadSceneAtEndOfFrame(index); }
		public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.LoadSceneAsync(index); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public static class Screen
	{
		/// <summary>
		/// Writable fixed defaults, unlike Unity, where these are read-only and follow the actual
		/// screen or window.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class SystemInfo
	{
		/// <summary>Stable on one machine: derived from its machine id, or its name.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	/// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				return s_Values;
			}
		}
		internal static void Reload() { s_Values = null; }

		static void Set(string key, object value)
		{
			// Each change is written to disk at once, unlike Unity, which writes PlayerPrefs on
			// Save or when the application quits.
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
	}
}
