// A stand-in for the Unity engine: the player's window, platform, log, saved preferences and web requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
	}

	public enum ScreenOrientation
	{
		LandscapeLeft = 3,
	}

	public static class Application
	{
		/// <summary>Names the setting that moves persistentDataPath.</summary>
		public const string PersistentDataPathVariable = "UNITY_PERSISTENT_DATA_PATH";

		/// <summary>The desktop player of the system this runs on.</summary>
		public static RuntimePlatform platform =>
			OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// The folder for saved data: the folder named by the UNITY_PERSISTENT_DATA_PATH environment
		/// variable, else "Program" in the user's local application data. It is made if missing.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable(PersistentDataPathVariable);
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		public static bool runInBackground { get; set; }

		/// <summary>Opens no browser: it writes the address to standard error.</summary>
		public static void OpenURL(string url) => Console.Error.WriteLine("Application.OpenURL: " + url);

		/// <summary>Raised by Quit: the host example ends the run on it.</summary>
		public static event Action quitting;

		/// <summary>Writes the request to standard error and raises quitting; ending the run is the host's part.</summary>
		public static void Quit()
		{
			Console.Error.WriteLine("Application.Quit");
			quitting?.Invoke();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;

		public static int height { get; private set; } = 600;

		public static bool fullScreen { get; set; }

		public static ScreenOrientation orientation { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	/// <summary>Writes to standard error.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(Text(message));

		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + Text(message));

		public static void LogError(object message) => Console.Error.WriteLine("Error: " + Text(message));

		private static string Text(object message) => message == null ? "Null" : message.ToString();
	}

	/// <summary>Keeps its keys in PlayerPrefs.json under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		private static readonly object gate = new object();

		public static bool HasKey(string key)
		{
			lock (gate)
			{
				return Read().ContainsKey(key);
			}
		}

		public static string GetString(string key)
		{
			lock (gate)
			{
				return Read().TryGetValue(key, out string value) ? value : string.Empty;
			}
		}

		public static void SetString(string key, string value)
		{
			lock (gate)
			{
				Dictionary<string, string> prefs = Read();
				prefs[key] = value;
				Write(prefs);
			}
		}

		public static void DeleteKey(string key)
		{
			lock (gate)
			{
				Dictionary<string, string> prefs = Read();
				if (prefs.Remove(key))
				{
					Write(prefs);
				}
			}
		}

		private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		private static Dictionary<string, string> Read()
		{
			string path = FilePath;
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		private static void Write(Dictionary<string, string> prefs) => File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
	}

	public static class SystemInfo
	{
		/// <summary>A hash of this machine's id (/etc/machine-id where there is one, else its name).</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
			}
		}
	}

	/// <summary>
	/// A web request that the stand-in does not send, as it reaches no network: it is done at once
	/// with an error and no text.
	/// </summary>
	public class WWW
	{
		public WWW(string url)
		{
			error = "The engine stand-in sends no web requests: " + url;
		}

		public bool isDone => true;

		public string error { get; }

		public string text => string.Empty;
	}
}
