// The host's player: it loads the scenes, runs the frames and turns typed commands into touches,
// keys and dialog answers. `show` stands in for the renderer.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example {

	public class Player {
		public void Start () {
			// Scenes.Register has to run before Engine.Start, since "Splash" is one of the scenes
			// it registers.
			Engine.Reset ();
			Scenes.Register ();
			Engine.Start ("Splash");
		}

		/// <summary>Runs one typed command; the answer is what `show` prints, or an error.</summary>
		public string Execute (string line) {
			// Words are split on spaces and empty ones are dropped, so "  tap  Start " gives
			// ["tap", "Start"]. An object whose name has a space, such as "Main Camera", cannot be
			// named here.
			string[] words = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return "";
			try {
				switch (words [0]) {
				case "wait":
					Engine.Run (Number (words [1]));
					return "";
				case "tap":
					// A tap is a 0.1 s hold that doesn't move.
					Hold (Target (words [1]), 0.1f, null);
					return "";
				case "hold":
					// An object with a Button is held through its pointer-down triggers and then
					// clicked. Any other object needs an enabled Collider2D.
					if (Find (words [1]).GetComponent<Button> () != null)
						Press (words [1], Number (words [2]));
					else
						Hold (Target (words [1]), Number (words [2]), null);
					return "";
				case "drag":
					// The drag ends at the world point given, with z 0: "drag Card 2 -1" slides
					// from the card's centre to (2, -1).
					Hold (Target (words [1]), 0.1f, new Vector3 (Number (words [2]), Number (words [3])));
					return "";
				case "click":
					Click (words [1]);
					return "";
				case "key":
					Input.PressKey (KeyCode.Escape);
					Engine.Step ();
					return "";
				case "dialog":
					// Any answer other than "yes" counts as no. A missing answer reaches the catch
					// below as an index error.
					DialogManager.Instance.Answer (words [1] == "yes");
					Engine.Step ();
					return "";
				case "show":
					return Show ();
				default:
					// Messages end in a newline because Main writes answers out as they are.
					return "unknown command: " + words [0] + "\n";
				}
			} catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException) {
				return e.Message + "\n";
			}
		}

		static float Number (string word) {
			// Invariant culture, so "0.5" parses the same under every locale.
			return float.Parse (word, CultureInfo.InvariantCulture);
		}

		static GameObject Find (string name) {
			// When several active objects share a name, the first in Engine.Live order is used.
			// Inactive objects are never matched.
			GameObject go = Engine.Live ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
			if (go == null)
				throw new ArgumentException ("no active object named " + name);
			return go;
		}

		static Collider2D Target (string name) {
			Collider2D collider = Find (name).GetComponent<Collider2D> ();
			if (collider == null || !collider.enabled)
				throw new ArgumentException (name + " can't be tapped");
			return collider;
		}

		/// <summary>Presses on the collider's centre, holds (moving to `to` if given), releases.</summary>
		static void Hold (Collider2D collider, float seconds, Vector3? to) {
			Camera camera = Camera.main;
			Vector3 from = collider.bounds.center;
			Input.Press (camera.WorldToScreenPoint (from));
			Engine.Step ();
			// The number of steps to hold for is rounded and never below one: 0.1 s at a deltaTime
			// of 1/60 gives 6, and 0 s still gives 1.
			int frames = Math.Max (1, (int)Math.Round (seconds / Time.deltaTime));
			for (int i = 1; i <= frames; i++) {
				if (to.HasValue)
					Input.Move (camera.WorldToScreenPoint (from + (to.Value - from) * ((float)i / frames)));
				Engine.Step ();
			}
			Input.Release ();
			Engine.Step ();
		}

		/// <summary>Presses a UI button (its pointer-down events), holds it, and releases it as a click.</summary>
		static void Press (string name, float seconds) {
			GameObject go = Find (name);
			EventTrigger trigger = go.GetComponent<EventTrigger> ();
			if (trigger != null)
				foreach (EventTrigger.Entry entry in trigger.triggers.Where (e => e.eventID == EventTriggerType.PointerDown))
					entry.callback.Invoke ();
			Engine.Run (seconds);
			Click (name);
		}

		static void Click (string name) {
			GameObject go = Find (name);
			Button button = go.GetComponent<Button> ();
			if (button == null)
				throw new ArgumentException (name + " is not a button");
			button.onClick.Invoke ();
			Engine.Step ();
		}

		/// <summary>The active scene as text: each active object under its parent, with its sprite, text and whether it can be tapped.</summary>
		public static string Show () {
			var text = new StringBuilder ();
			// The first line reads like "scene Menu at 3.5 s", with the time to one decimal.
			text.AppendFormat (CultureInfo.InvariantCulture, "scene {0} at {1:F1} s\n", Engine.SceneName, Time.time);
			foreach (GameObject go in Engine.Live ().Where (g => g.transform.parent == null))
				Describe (go, 0, text);
			return text.ToString ();
		}

		static void Describe (GameObject go, int depth, StringBuilder text) {
			// An inactive object is skipped together with its whole subtree.
			if (!go.activeInHierarchy)
				return;
			text.Append (' ', depth * 2).Append (go.name);
			SpriteRenderer sr = go.GetComponent<SpriteRenderer> ();
			if (sr != null && sr.sprite != null)
				text.Append (" [" + sr.sprite.name + (sr.color.a < 1f ? string.Format (CultureInfo.InvariantCulture, " alpha {0:F2}", sr.color.a) : "") + "]");
			Renderer renderer = go.GetComponent<Renderer> ();
			if (renderer != null && renderer.sortingLayerName != "Default")
				text.Append (" layer " + renderer.sortingLayerName);
			Vector2 offset = renderer != null ? renderer.material.mainTextureOffset : Vector2.zero;
			if (offset.x != 0f || offset.y != 0f)
				text.AppendFormat (CultureInfo.InvariantCulture, " offset {0:F2},{1:F2}", offset.x, offset.y);
			Image image = go.GetComponent<Image> ();
			if (image != null && image.sprite != null)
				text.Append (" [" + image.sprite.name + "]");
			Text label = go.GetComponent<Text> ();
			if (label != null)
				text.Append (" \"" + label.text + "\"");
			ScrollRect scrollRect = go.GetComponent<ScrollRect> ();
			if (scrollRect != null)
				text.AppendFormat (CultureInfo.InvariantCulture, " scroll {0:F2}", scrollRect.verticalNormalizedPosition);
			Vortex vortex = go.GetComponent<Vortex> ();
			if (vortex != null)
				text.AppendFormat (CultureInfo.InvariantCulture, " vortex {0:F2}", vortex.radius.x);
			Collider2D collider = go.GetComponent<Collider2D> ();
			// The "(tap)" and "(click)" marks match what tap, drag and click accept: an enabled
			// Collider2D, and any Button.
			if (collider != null && collider.enabled)
				text.Append (" (tap)");
			if (go.GetComponent<Button> () != null)
				text.Append (" (click)");
			text.Append ('\n');
			foreach (Transform child in go.transform)
				Describe (child.gameObject, depth + 1, text);
		}
	}
}
