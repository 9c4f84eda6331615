// Stand-in for the Unity engine's built-in components and assets: renderers, sprites, textures,
// audio, animators, cameras, colliders and particles. Nothing is drawn or heard: what would be is
// kept in fields and printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
			// Unity gives a new Texture2D an empty name. This stub names every one "texture", and
			// Sprite.Create copies that name into the sprite.
			name = "texture";
		}
	}

	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100f;

		public Bounds bounds {
			// Unity offsets a sprite's bounds by its pivot; this stub always centres them on zero,
			// whatever the pivot.
			get { return new Bounds (Vector3.zero, new Vector3 (rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f)); }
		}

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) {
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture.name };
		}
	}

	public class AudioClip : Object {
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public Color GetColor (string property) {
			return colors.TryGetValue (property, out Color c) ? c : Color.white;
		}

		public void SetColor (string property, Color color) {
			colors [property] = color;
		}

		public Vector2 mainTextureOffset {
			get { return GetTextureOffset ("_MainTex"); }
			set { SetTextureOffset ("_MainTex", value); }
		}

		public Vector2 GetTextureOffset (string property) {
			return offsets.TryGetValue (property, out Vector2 v) ? v : Vector2.zero;
		}

		public void SetTextureOffset (string property, Vector2 offset) {
			offsets [property] = offset;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		internal bool seen;
		Material ownMaterial;

		public Material material {
			get { return ownMaterial ?? (ownMaterial = new Material { name = name }); }
			set { ownMaterial = value; }
		}

		public virtual Bounds bounds {
			get { return new Bounds (transform.position, Vector3.zero); }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds {
			get {
				if (sprite == null)
					return new Bounds (transform.position, Vector3.zero);
				// Unlike Unity's, these bounds leave out the object's rotation.
				return new Bounds (transform.position, Vector3.Scale (sprite.bounds.size, transform.lossyScale));
			}
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;

		public void Play () {
			// In Unity isPlaying is read-only and turns false when a clip ends. Here it stays true
			// until Stop is called.
			isPlaying = true;
			Engine.Print ("audio: play " + clip?.name);
		}

		public void Stop () {
			if (isPlaying)
				Engine.Print ("audio: stop " + clip?.name);
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) {
			Engine.Print ("audio: effect " + clip?.name);
		}
	}

	/// <summary>
	/// Plays named states; the host gives each state its length and the animation events sent to
	/// the object at their times. A state plays once and stays on its last frame.
	/// </summary>
	public class Animator : Behaviour {
		class State {
			public float length;
			public Vector3 move;
			public List<(float time, string function)> events;
		}

		Dictionary<string, State> states = new Dictionary<string, State> ();
		State current;
		float time;
		bool justStarted;
		public string currentState { get; private set; }

		public void AddState (string name, float length, params (float time, string function)[] events) {
			states [name] = new State { length = length, events = events.OrderBy (e => e.time).ToList () };
		}

		/// <summary>Makes a state move its object by `by` over its length, as a clip's position curve would.</summary>
		public void AddMotion (string name, Vector3 by) {
			states [name].move = by;
		}

		public void Play (string stateName) {
			if (!states.TryGetValue (stateName, out State state)) {
				Debug.Log ("Animator.GotoState: State could not be found: " + stateName);
				return;
			}
			current = state;
			currentState = stateName;
			time = 0f;
			justStarted = true;
		}

		internal void Advance (float deltaTime) {
			if (current == null)
				return;
			State state = current;
			float from = time;
			bool first = justStarted;
			justStarted = false;
			if (!first)
				time = Math.Min (time + deltaTime, state.length);
			if (state.length > 0f)
				transform.localPosition += state.move * ((time - from) / state.length);
			foreach (var e in state.events) {
				if (current != state)
					break;
				if (first ? e.time <= 0f : e.time > from && e.time <= time)
					gameObject.SendMessage (e.function);
			}
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Unity's cameras start out perspective. This stub starts orthographic, and both point
		/// conversions below always use the orthographic formula, even when the flag is false.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public static Camera main {
			get { return Object.FindObjectsOfType<Camera> ().FirstOrDefault (c => c.tag == "MainCamera" && c.enabled); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 w) {
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
				((w.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}
	}

	public class Collider2D : Behaviour {
		public virtual Bounds bounds {
			get { return new Bounds (transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 offset;
		public Vector2 size;

		public override Bounds bounds {
			get {
				Vector2 s = size;
				if (s.x == 0f && s.y == 0f) {
					SpriteRenderer sr = GetComponent<SpriteRenderer> ();
					s = sr != null && sr.sprite != null ? (Vector2)sr.sprite.bounds.size : new Vector2 (1f, 1f);
				}
				Vector3 scale = transform.lossyScale;
				return new Bounds (transform.position + (Vector3)offset, new Vector3 (Math.Abs (s.x * scale.x), Math.Abs (s.y * scale.y), 1f));
			}
		}
	}

	public static class Physics2D {
		public static Collider2D[] OverlapPointAll (Vector2 point) {
			return Object.FindObjectsOfType<Collider2D> ()
				.Where (c => c.enabled && c.bounds.Contains (new Vector3 (point.x, point.y, c.bounds.center.z)))
				.OrderBy (c => c.transform.position.z).ToArray ();
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}
}
