// Stand-in for the Unity engine's player loop: scene loading, the lifecycle messages, coroutines,
// animators, OnBecameInvisible, destroys and the mouse messages that a touch turns into.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public string name;
			public Stack<IEnumerator> stack = new Stack<IEnumerator> ();
			public Coroutine handle = new Coroutine ();
			public float resumeAt;
			public Coroutine waitFor;
			public int steppedFrame;
		}

		static List<GameObject> live = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static List<Object> destroyQueue = new List<Object> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static string sceneToLoad;
		static int nextOrder;
		static GameObject pressed;
		static List<Action> later = new List<Action> ();

		public static bool Building { get; private set; }
		public static int Frame { get; private set; }
		public static string SceneName { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static int ExceptionCount { get; private set; }
		public static TextWriter Out = Console.Out;
		public static List<string> Printed = new List<string> ();

		public static void Print (string line) {
			lock (Printed)
				Printed.Add (line);
			Out?.WriteLine (line);
		}

		/// <summary>Runs an action at the start of the next frame, as a plugin's answer arrives.</summary>
		public static void Later (Action action) {
			later.Add (action);
		}

		/// <summary>A blank placeholder sprite named after what it shows.</summary>
		public static Sprite BlankSprite (string name, float width = 1f, float height = 1f) {
			var texture = new Texture2D ((int)(width * 100), (int)(height * 100)) { name = name };
			return Sprite.Create (texture, new Rect (0f, 0f, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
		}

		public static void RegisterScene (string name, Action build) {
			scenes [name] = build;
		}

		/// <summary>Clears every object and every setting, as a new run of the player would.</summary>
		public static void Reset () {
			live.Clear ();
			routines.Clear ();
			later.Clear ();
			destroyQueue.Clear ();
			scenes.Clear ();
			sceneToLoad = null;
			SceneName = null;
			pressed = null;
			Frame = 0;
			QuitRequested = false;
			ExceptionCount = 0;
			Printed.Clear ();
			Time.time = 0f;
			Input.Reset ();
			Resources.Clear ();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		public static void Start (string firstScene) {
			LoadNow (firstScene);
		}

		internal static void Register (GameObject go) {
			go.order = nextOrder++;
			live.Add (go);
		}

		public static IEnumerable<GameObject> Live () {
			return live.ToList ();
		}

		/// <summary>Takes a hierarchy out of the scene: it becomes an asset that Instantiate copies.</summary>
		public static T MakePrefab<T> (T obj) where T : Object {
			GameObject go = obj as GameObject ?? ((Component)(object)obj).gameObject;
			foreach (Transform t in go.GetComponentsInChildren<Transform> (true)) {
				live.Remove (t.gameObject);
				t.gameObject.isAsset = true;
			}
			return obj;
		}

		public static void LoadScene (string name) {
			sceneToLoad = name;
		}

		static void LoadNow (string name) {
			foreach (GameObject go in live.ToList ())
				if (!go.transform.root.gameObject.keep)
					Kill (go);
			routines.RemoveAll (r => r.owner.destroyed);
			SceneName = name;
			if (!scenes.TryGetValue (name, out Action build)) {
				Print ("scene '" + name + "' is not built here");
				return;
			}
			int first = nextOrder;
			Building = true;
			try {
				build ();
			} finally {
				Building = false;
			}
			foreach (GameObject go in live.Where (g => g.order >= first && g.transform.parent == null).ToList ())
				Wake (go);
			FlushDestroys ();
		}

		internal static void Wake (GameObject go) {
			if (Building || go.isAsset || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToList ()) {
				if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed) {
					mb.awoken = true;
					// Only Awake is sent here, unlike Unity, which also sends OnEnable to an
					// enabled behaviour right after Awake; this stub never sends OnEnable.
					Guard (() => Send (mb, "Awake", null));
				}
			}
			foreach (Transform child in go.transform.children.ToList ())
				Wake (child.gameObject);
		}

		static void Guard (Action action) {
			try {
				action ();
			} catch (Exception e) {
				Report (e);
			}
		}

		static void Report (Exception e) {
			ExceptionCount++;
			Print ("Exception: " + e);
		}

		/// <summary>Runs one frame: input messages, Start, Update, coroutines, animators, visibility, destroys, a scene load.</summary>
		public static void Step () {
			Frame++;
			Time.time += Time.deltaTime;
			Input.BeginFrame ();
			foreach (Action action in later.ToList ()) {
				later.Remove (action);
				Guard (action);
			}
			DispatchMouse ();
			var behaviours = Behaviours ();
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.started && Runs (mb)) {
					mb.started = true;
					Guard (() => Send (mb, "Start", null));
				}
			// Besides Start, only Update is sent, unlike Unity, which also calls FixedUpdate and
			// LateUpdate every frame.
			foreach (MonoBehaviour mb in behaviours)
				if (mb.started && Runs (mb))
					Guard (() => Send (mb, "Update", null));
			foreach (Routine r in routines.ToList ())
				if (Due (r))
					Advance (r);
			foreach (GameObject go in live.ToList ())
				if (go.activeInHierarchy)
					foreach (Animator a in go.GetComponents<Animator> ())
						if (a.enabled)
							Guard (() => a.Advance (Time.deltaTime));
			SendBecameInvisible ();
			FlushDestroys ();
			Input.EndFrame ();
			if (sceneToLoad != null) {
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadNow (name);
			}
		}

		/// <summary>Sends OnBecameInvisible to each object whose renderer has just left the main camera's view.</summary>
		static void SendBecameInvisible () {
			Camera camera = Camera.main;
			if (camera == null)
				return;
			Vector3 c = camera.transform.position;
			float h = camera.orthographicSize, w = h * Screen.width / Screen.height;
			foreach (GameObject go in live.ToList ())
				if (go.activeInHierarchy)
					foreach (Renderer r in go.GetComponents<Renderer> ()) {
						Bounds b = r.bounds;
						// Visibility is judged only against the main camera's orthographic view
						// box, unlike Unity, which sends OnBecameInvisible once no camera renders
						// the object; OnBecameVisible is never sent here.
						bool seen = r.enabled && Math.Abs (b.center.x - c.x) <= w + b.extents.x && Math.Abs (b.center.y - c.y) <= h + b.extents.y;
						if (r.seen && !seen)
							Guard (() => Send (go, "OnBecameInvisible", null));
						r.seen = seen;
					}
		}

		public static void Run (float seconds) {
			int frames = (int)Math.Round (seconds / Time.deltaTime);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Step ();
		}

		static List<MonoBehaviour> Behaviours () {
			return live.SelectMany (go => go.components).OfType<MonoBehaviour> ().ToList ();
		}

		static bool Runs (MonoBehaviour mb) {
			return mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		// Messages

		internal static MethodInfo FindMethod (Type type, string name) {
			if (methods.TryGetValue ((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
			methods [(type, name)] = found;
			return found;
		}

		internal static object Call (object target, MethodInfo method, object[] args) {
			try {
				return method.Invoke (target, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		internal static bool Send (MonoBehaviour mb, string name, object value) {
			MethodInfo method = FindMethod (mb.GetType (), name);
			if (method == null)
				return false;
			Call (mb, method, method.GetParameters ().Length == 1 ? new[] { value } : null);
			return true;
		}

		internal static bool Send (GameObject go, string name, object value) {
			bool received = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToList ())
				if (!mb.destroyed)
					received |= Send (mb, name, value);
			return received;
		}

		// Coroutines

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string name) {
			if (!owner.gameObject.activeInHierarchy) {
				Debug.Log ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = owner, name = name };
			r.stack.Push (routine);
			routines.Add (r);
			Advance (r);
			return r.handle;
		}

		internal static void StopCoroutines (MonoBehaviour owner, string name) {
			foreach (Routine r in routines.Where (r => r.owner == owner && r.name == name).ToList ())
				End (r);
		}

		internal static void StopInactiveCoroutines () {
			foreach (Routine r in routines.Where (r => r.owner.destroyed || !r.owner.gameObject.activeInHierarchy).ToList ())
				End (r);
		}

		static void End (Routine r) {
			r.handle.done = true;
			routines.Remove (r);
		}

		static bool Due (Routine r) {
			if (!routines.Contains (r) || r.steppedFrame >= Frame)
				return false;
			if (r.waitFor != null)
				return r.waitFor.done;
			return Time.time >= r.resumeAt - 0.0001f;
		}

		static void Advance (Routine r) {
			r.steppedFrame = Frame;
			r.waitFor = null;
			r.resumeAt = 0f;
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Report (e);
					End (r);
					return;
				}
				if (!more) {
					r.stack.Pop ();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) {
					r.stack.Push (nested);
					continue;
				}
				if (current is WaitForSeconds wait)
					r.resumeAt = Time.time + wait.seconds;
				else if (current is Coroutine other)
					r.waitFor = other;
				return;
			}
			End (r);
		}

		// Destroys

		internal static void Destroy (Object obj) {
			if ((object)obj != null && !destroyQueue.Contains (obj))
				destroyQueue.Add (obj);
		}

		static void FlushDestroys () {
			while (destroyQueue.Count > 0) {
				Object obj = destroyQueue [0];
				destroyQueue.RemoveAt (0);
				if (obj is GameObject go)
					Kill (go);
				else if (obj is Component c) {
					c.gameObject.components.Remove (c);
					c.destroyed = true;
				} else
					obj.destroyed = true;
			}
			StopInactiveCoroutines ();
		}

		/// <summary>
		/// No OnDisable or OnDestroy reaches the destroyed behaviours, unlike Unity, which sends
		/// OnDestroy to each of them.
		/// </summary>
		static void Kill (GameObject go) {
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToList ())
				Kill (child.gameObject);
			go.transform.parent?.children.Remove (go.transform);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			live.Remove (go);
			if (pressed == go)
				pressed = null;
		}

		// Instantiate

		internal static Object Instantiate (Object original) {
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				return original.ShallowCopy ();
			var map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (source, null, map);
			foreach (var pair in map.ToList ())
				if (pair.Value is Component c)
					Retarget (c, map);
			Wake (copy);
			return map [original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject (source.name + (parent == null ? "(Clone)" : ""));
			go.tag = source.tag;
			go.activeSelfFlag = source.activeSelfFlag;
			map [source] = go;
			go.transform.localPosition = parent == null ? source.transform.position : source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.eulerAngles = source.transform.eulerAngles;
			map [source.transform] = go.transform;
			if (parent != null)
				go.transform.SetParent (parent, false);
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				var clone = (Component)c.ShallowCopy ();
				clone.gameObject = go;
				if (clone is MonoBehaviour mb)
					mb.awoken = mb.started = false;
				go.components.Add (clone);
				map [c] = clone;
			}
			foreach (Transform child in source.transform.children)
				CloneTree (child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// Only fields holding an Object or an array are remapped to the copies, so a List field
		/// stays shared with the original, unlike Unity, which copies serialized lists.
		/// </summary>
		static void Retarget (Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType (); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.Name == "gameObject")
						continue;
					object value = f.GetValue (c);
					if (value is Object o && map.TryGetValue (o, out Object mapped))
						f.SetValue (c, mapped);
					else if (value is Array array && !(value is string)) {
						var copy = (Array)array.Clone ();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue (i) is Object e && map.TryGetValue (e, out Object m))
								copy.SetValue (m, i);
						f.SetValue (c, copy);
					}
				}
		}

		// Touches, sent as the mouse messages

		static void DispatchMouse () {
			if (Input.pressedThisFrame) {
				pressed = HitTest (Input.mousePosition);
				if (pressed != null)
					Guard (() => Send (pressed, "OnMouseDown", null));
			} else if (Input.held && pressed != null && !pressed.destroyed)
				Guard (() => Send (pressed, "OnMouseDrag", null));
			if (Input.releasedThisFrame && pressed != null) {
				GameObject target = pressed;
				pressed = null;
				if (!target.destroyed)
					Guard (() => Send (target, "OnMouseUp", null));
			}
		}

		/// <summary>The object of the front-most (smallest z) enabled collider under a screen point.</summary>
		public static GameObject HitTest (Vector3 screenPoint) {
			Camera camera = Camera.main;
			if (camera == null)
				return null;
			Vector2 world = camera.ScreenToWorldPoint (screenPoint);
			Collider2D best = null;
			foreach (GameObject go in live)
				if (go.activeInHierarchy)
					foreach (Collider2D c in go.GetComponents<Collider2D> ())
						if (c.enabled && c.bounds.Contains (new Vector3 (world.x, world.y, c.bounds.center.z))
							&& (best == null || c.transform.position.z <= best.transform.position.z))
							best = c;
			return best?.gameObject;
		}
	}
}
