// Stands in for part of the Unity engine: Resources (text assets from the data folder, prefab
// placeholders), TextAsset, PlayerPrefs (kept in a file), WWW on local files, Application and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Loads assets by path below Assets/Resources.</summary>
	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void clear() { loaded.Clear(); }

		/// <summary>A text asset Assets/Resources/&lt;path&gt;.&lt;ext&gt;, else the prefab placeholder StandIn.prefabResolver
		/// names for the path (a template outside the scene), else null.</summary>
		public static Object Load(string path)
		{
			string key = path.ToLowerInvariant();
			if (loaded.TryGetValue(key, out Object asset) && asset) return asset;
			asset = loadText(path);
			if (asset == null && StandIn.prefabResolver != null)
			{
				Type[] types = StandIn.prefabResolver(path);
				if (types != null) asset = Prefabs.placeholder(Path.GetFileName(path), types, true);
			}
			if (asset != null) loaded[key] = asset;
			return asset;
		}

		/// <summary>As Load, when the asset is of that type (a prefab answers for its components too).</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// Resources paths ignore case, as in Unity.
		static TextAsset loadText(string path)
		{
			string[] parts = path.Split('/');
			string dir = Path.Combine(StandIn.dataPath, "Resources");
			for (int i = 0; i < parts.Length - 1 && dir != null; i++) dir = match(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i], false);
			if (dir == null || !Directory.Exists(dir)) return null;
			string file = match(Directory.GetFiles(dir), parts[parts.Length - 1], true);
			if (file == null) return null;
			TextAsset t = new TextAsset(File.ReadAllBytes(file));
			t.name = parts[parts.Length - 1];
			return t;
		}

		static string match(string[] entries, string name, bool textFile)
		{
			foreach (string e in entries)
			{
				string n = textFile ? Path.GetFileNameWithoutExtension(e) : Path.GetFileName(e);
				if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase)
					&& (!textFile || Array.IndexOf(textExtensions, Path.GetExtension(e).ToLowerInvariant()) >= 0)) return e;
			}
			return null;
		}
	}

	/// <summary>A text file asset.</summary>
	public class TextAsset : Object
	{
		readonly byte[] mBytes;

		internal TextAsset(byte[] bytes) { mBytes = bytes; }

		public byte[] bytes { get { return mBytes; } }
		/// <summary>The content as UTF-8 text (a byte order mark is dropped).</summary>
		public string text { get { return decode(mBytes); } }

		internal static string decode(byte[] b)
		{
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}

		public override string ToString() { return text; }
	}

	/// <summary>Small saved settings, kept in Application.persistentDataPath/PlayerPrefs.json.</summary>
	public static class PlayerPrefs
	{
		static readonly object sync = new object();
		static Dictionary<string, JsonElement> prefs;

		static string file { get { return Path.Combine(StandIn.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void reload() { lock (sync) prefs = null; }

		static Dictionary<string, JsonElement> store
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, JsonElement>();
					if (File.Exists(file))
					{
						try { prefs = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)); }
						catch (JsonException e) { Debug.LogWarning("PlayerPrefs file unreadable, starting empty: " + e.Message); }
					}
				}
				return prefs;
			}
		}

		static void set(string key, object value)
		{
			lock (sync)
			{
				store[key] = JsonSerializer.SerializeToElement(value);
				Save();
			}
		}

		static bool get(string key, JsonValueKind kind, out JsonElement e)
		{
			lock (sync) return store.TryGetValue(key, out e) && e.ValueKind == kind;
		}

		public static void SetInt(string key, int value) { set(key, new[] { value }); }
		public static void SetFloat(string key, float value) { set(key, value); }
		public static void SetString(string key, string value) { set(key, value); }

		// Ints are kept as a one-element array so that they stay apart from floats.
		public static int GetInt(string key, int defaultValue) { return get(key, JsonValueKind.Array, out JsonElement e) ? e[0].GetInt32() : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return get(key, JsonValueKind.Number, out JsonElement e) ? e.GetSingle() : defaultValue; }
		public static string GetString(string key, string defaultValue) { return get(key, JsonValueKind.String, out JsonElement e) ? e.GetString() : defaultValue; }

		public static bool HasKey(string key) { lock (sync) return store.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (sync) { store.Remove(key); Save(); } }
		public static void DeleteAll() { lock (sync) { store.Clear(); Save(); } }

		/// <summary>Writes the settings to their file (every change does so already).</summary>
		public static void Save()
		{
			lock (sync) File.WriteAllText(file, JsonSerializer.Serialize(store));
		}
	}

	/// <summary>Fetches a URL. A local file (file:// or a plain path) is read at once; a web address ends with
	/// an error, as there is no network under the stand-in.</summary>
	public class WWW
	{
		readonly byte[] mBytes;
		readonly string mError;

		public WWW(string url)
		{
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				mError = "Couldn't resolve host: no network under the engine stand-in (" + url + ")";
				return;
			}
			string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
			int query = path.IndexOf('?');
			if (query >= 0) path = path.Substring(0, query);
			try { mBytes = File.ReadAllBytes(path); }
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
			{
				mError = "Couldn't open file " + path;
			}
		}

		public bool isDone { get { return true; } }
		public string error { get { return mError; } }
		public byte[] bytes { get { return mBytes ?? new byte[0]; } }
		public string text { get { return mBytes == null ? "" : TextAsset.decode(mBytes); } }
	}

	/// <summary>Where the game runs and its folders.</summary>
	public static class Application
	{
		public static string dataPath { get { return StandIn.dataPath; } }
		public static string streamingAssetsPath { get { return StandIn.dataPath + "/StreamingAssets"; } }
		public static string persistentDataPath { get { return StandIn.persistentDataPath; } }

		/// <summary>The desktop player of the operating system the stand-in runs on.</summary>
		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}
		public static bool isPlaying { get { return true; } }

		/// <summary>There is no browser here: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		/// <summary>There are no scenes under the stand-in (the host builds the scene), so a level load is over at once.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Console.WriteLine("LoadLevel: " + levelName);
			return new AsyncOperation();
		}
	}

	/// <summary>Logging to standard output.</summary>
	public static class Debug
	{
		static string text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Console.WriteLine(text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + text(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + text(message)); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}
}
