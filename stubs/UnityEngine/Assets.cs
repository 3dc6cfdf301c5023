// Stand-in for UnityEngine's assets and asset services: Sprite, AudioClip, AudioSource, Animator, Resources, PlayerPrefs, WWW and AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class Sprite : Object { }

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying) Console.WriteLine("[sound] " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null) Console.WriteLine("[sound] " + oneShot.name);
		}

		public void Stop()
		{
			if (isPlaying) Console.WriteLine("[sound] stop " + clip.name);
			isPlaying = false;
		}
	}

	/// <summary>Play runs the events the host registered for a state, one a frame.</summary>
	public sealed class Animator : Behaviour
	{
		public void Play(string stateName) { Player.PlayAnimation(this, stateName); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, Object[]> sheets = new Dictionary<string, Object[]>();

		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return sheets.TryGetValue(path, out Object[] all) ? all.OfType<T>().ToArray() : new T[0];
		}

		/// <summary>
		/// UnloadAsset and UnloadUnusedAssets do nothing here. In Unity they free loaded assets.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Kept in memory, and in the file named by PLAYERPREFS_FILE when it is set.</summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); } }

		static Store Data
		{
			get
			{
				if (store == null)
					store = !string.IsNullOrEmpty(FilePath) && File.Exists(FilePath)
						? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return store;
			}
		}

		internal static void Reset() { store = null; }

		static void Write()
		{
			if (!string.IsNullOrEmpty(FilePath))
				File.WriteAllText(FilePath, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}

		public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }

		public static void SetInt(string key, int value) { Data.ints[key] = value; Write(); }

		public static float GetFloat(string key, float defaultValue = 0f) { return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }

		public static void SetFloat(string key, float value) { Data.floats[key] = value; Write(); }

		public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }

		public static void SetString(string key, string value) { Data.strings[key] = value; Write(); }

		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }

		public static void Save() { Write(); }
	}

	/// <summary>A folder read as a bundle: each file is an asset, found by its name with or without extension.</summary>
	public sealed class AssetBundle : Object
	{
		internal string folder;

		public Object LoadAsset(string name)
		{
			string file = Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileName(f) == name || Path.GetFileNameWithoutExtension(f) == name);
			return file == null ? null : new Object { name = Path.GetFileName(file) };
		}

		public void Unload(bool unloadAllLoadedObjects) { }
	}

	/// <summary>Only a file:// URL of an existing folder loads; any other URL ends with an error.</summary>
	public sealed class WWW : IDisposable
	{
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : null;
			if (path != null && Directory.Exists(path)) assetBundle = new AssetBundle { folder = path, name = Path.GetFileName(path.TrimEnd('/')) };
			else error = "Cannot connect to destination host: " + url;
			// Done as soon as it is constructed. Unity's WWW finishes on a later frame.
			isDone = true;
		}

		public string error { get; private set; }

		public AssetBundle assetBundle { get; private set; }

		public bool isDone { get; private set; }

		public void Dispose() { }
	}
}
