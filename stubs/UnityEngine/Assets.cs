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
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void clear() { loaded.Clear(); }

		/// <summary>A text asset Assets/Resources/&lt;path&gt;.txt, else the prefab placeholder StandIn.prefabResolver
		/// names for the path (a template outside the scene), else null.</summary>
		public static Object Load(string path)
		{
			string key = path.ToLowerInvariant();
			if (loaded.TryGetValue(key, out Object asset) && asset != null) return asset;
			asset = loadText(path);
			if (asset == null && StandIn.prefabResolver != null)
			{
				Type[] types = StandIn.prefabResolver(path);
				if (types != null) asset = Prefabs.placeholder(Path.GetFileName(path), types, true);
			}
			if (asset != null) loaded[key] = asset;
			return asset;
		}

		/// <summary>As Load, when the asset is of that type.</summary>
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		// Resources paths ignore case, as in Unity; the game's text assets lie in the folder itself.
		static TextAsset loadText(string path)
		{
			string dir = Path.Combine(StandIn.dataPath, "Resources");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, "*.txt"))
				if (string.Equals(Path.GetFileNameWithoutExtension(file), path, StringComparison.OrdinalIgnoreCase))
					return new TextAsset(File.ReadAllText(file)) { name = path };
			return null;
		}
	}

	/// <summary>A text file asset.</summary>
	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		/// <summary>The content as UTF-8 text (a byte order mark is dropped).</summary>
		public string text { get; }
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
				File.WriteAllText(file, JsonSerializer.Serialize(store));
			}
		}

		static bool get(string key, JsonValueKind kind, out JsonElement e)
		{
			lock (sync) return store.TryGetValue(key, out e) && e.ValueKind == kind;
		}

		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetString(string key, string value) { set(key, value); }

		public static int GetInt(string key, int defaultValue) { return get(key, JsonValueKind.Number, out JsonElement e) ? e.GetInt32() : defaultValue; }
		public static string GetString(string key, string defaultValue) { return get(key, JsonValueKind.String, out JsonElement e) ? e.GetString() : defaultValue; }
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

		public string error { get { return mError; } }
		public byte[] bytes { get { return mBytes ?? new byte[0]; } }
		/// <summary>The content as UTF-8 text (a byte order mark is dropped).</summary>
		public string text { get { return mBytes == null ? "" : Encoding.UTF8.GetString(mBytes).TrimStart('\uFEFF'); } }
	}

	/// <summary>Where the game runs and its folders.</summary>
	public static class Application
	{
		public static string streamingAssetsPath { get { return StandIn.dataPath + "/StreamingAssets"; } }
		public static string persistentDataPath { get { return StandIn.persistentDataPath; } }

		/// <summary>A desktop player: not an editor, Android or an iPhone.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }

		/// <summary>There is no browser here: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		/// <summary>The host builds the scenes: the level is built once this frame is over, and its load reports done.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Console.WriteLine("LoadLevel: " + levelName);
			StandIn.levelToLoad = levelName;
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
