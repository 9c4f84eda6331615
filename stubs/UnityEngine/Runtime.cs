// Stand-in for the Unity engine's runtime services: time, random numbers, logging, the
// application, the screen, input, resources, player prefs and JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {

	public static class Time {
		/// <summary>
		/// Fixed at 1/30 and writable here; Unity's deltaTime is a read-only property measured each
		/// frame.
		/// </summary>
		public static float deltaTime = 1f / 30f;
		public static float time;
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int seed {
			set { random = new System.Random (value); }
		}

		public static int Range (int min, int max) {
			return max <= min ? min : random.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (max - min) * random.Next (0, (1 << 24) + 1) / (float)(1 << 24);
		}
	}

	public static class Debug {
		public static bool isDebugBuild {
			// Always false here; Unity gives true in the editor and in development builds.
			get { return false; }
		}

		public static void Log (object message) {
			Engine.Print (message?.ToString ());
		}
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum SystemLanguage {
		English = 10,
		Japanese = 22
	}

	public static class Application {
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja"
			? SystemLanguage.Japanese : SystemLanguage.English;

		public static void Quit () {
			Engine.Print ("application: quit");
			Engine.QuitRequested = true;
		}

		public static void OpenURL (string url) {
			// Only prints the address; Unity's OpenURL opens it in the browser or the app that
			// handles it.
			Engine.Print ("application: open " + url);
		}
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public static class SystemInfo {
		public static string deviceModel {
			// A fixed text here, where Unity reports the device's model.
			get { return "Stand-in device"; }
		}

		public static string operatingSystem {
			get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
		}
	}

	public enum KeyCode {
		None = 0,
		Escape = 27
	}

	public struct Touch {
		public Vector2 position;
	}

	/// <summary>The pointer as the host gives it: one press, moves while held, one release.</summary>
	public static class Input {
		static bool pendingPress;
		static bool pendingRelease;
		static Vector3 pendingPosition;
		static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode> ();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		internal static bool pressedThisFrame;
		internal static bool releasedThisFrame;
		internal static bool held;

		public static Vector3 mousePosition { get; private set; }

		public static int touchCount {
			get { return 0; }
		}

		public static Touch GetTouch (int index) {
			throw new ArgumentException ("Index out of bounds.");
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && releasedThisFrame;
		}

		public static bool GetKeyDown (KeyCode key) {
			return keysDown.Contains (key);
		}

		public static void Press (Vector3 screenPoint) {
			pendingPosition = screenPoint;
			pendingPress = true;
		}

		public static void Move (Vector3 screenPoint) {
			pendingPosition = screenPoint;
		}

		public static void Release () {
			pendingRelease = true;
		}

		public static void PressKey (KeyCode key) {
			pendingKeys.Add (key);
		}

		internal static void BeginFrame () {
			mousePosition = pendingPosition;
			pressedThisFrame = pendingPress;
			releasedThisFrame = pendingRelease && !pendingPress;
			held = (held || pressedThisFrame) && !releasedThisFrame;
			pendingPress = false;
			if (releasedThisFrame)
				pendingRelease = false;
			keysDown = pendingKeys;
			pendingKeys = new HashSet<KeyCode> ();
		}

		internal static void EndFrame () {
			pressedThisFrame = releasedThisFrame = false;
			keysDown.Clear ();
		}

		internal static void Reset () {
			pendingPress = pendingRelease = held = false;
			pendingKeys.Clear ();
			keysDown.Clear ();
		}
	}

	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		/// <summary>Registers an asset or a prefab (a GameObject taken out of the scene) at a path.</summary>
		public static void Register (string path, Object asset) {
			if (asset is GameObject go)
				Engine.MakePrefab (go);
			assets [path] = asset;
		}

		internal static void Clear () {
			assets.Clear ();
		}

		public static Object Load (string path) {
			if (assets.TryGetValue (path, out Object asset))
				return asset;
			// A path with nothing registered gives a new AudioClip named after the path, where
			// Unity gives null.
			return new AudioClip { name = path };
		}

		public static T Load<T> (string path) where T : Object {
			assets.TryGetValue (path, out Object asset);
			if (asset is GameObject go && typeof(Component).IsAssignableFrom (typeof(T)))
				return (T)(object)go.GetComponent (typeof(T));
			if (asset is T found)
				return found;
			// A missing Sprite or AudioClip gives a blank sprite or a new clip here; Unity gives
			// null for any missing asset.
			if (typeof(T) == typeof(Sprite))
				return (T)(object)Engine.BlankSprite (path);
			if (typeof(T) == typeof(AudioClip))
				return (T)(object)new AudioClip { name = path };
			return null;
		}

		public static void UnloadUnusedAssets () {
		}
	}

	/// <summary>Kept in memory; Save writes them to FilePath when one is set, and they are read from it at start.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		static string filePath;

		public static string FilePath {
			get { return filePath; }
			set {
				filePath = value;
				values.Clear ();
				if (value == null || !File.Exists (value))
					return;
				foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (value)))
					values [pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32 () : pair.Value.GetString ();
			}
		}

		public static bool HasKey (string key) {
			return values.ContainsKey (key);
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		public static string GetString (string key, string defaultValue = "") {
			return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString (string key, string value) {
			values [key] = value;
		}

		public static void Save () {
			if (filePath != null)
				File.WriteAllText (filePath, JsonSerializer.Serialize (values));
		}
	}

	public static class JsonUtility {
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T> (string json) {
			if (json == null)
				throw new ArgumentNullException (nameof(json));
			if (json.Trim ().Length == 0)
				return default(T);
			try {
				return JsonSerializer.Deserialize<T> (json, options);
			} catch (JsonException e) {
				throw new ArgumentException ("JSON parse error: " + e.Message);
			}
		}

		public static string ToJson (object obj) {
			return obj == null ? "" : JsonSerializer.Serialize (obj, obj.GetType (), options);
		}
	}
}
