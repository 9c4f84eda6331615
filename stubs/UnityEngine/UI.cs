// Stand-in for Unity's UI package and scene manager: the widgets hold their values, and a click
// is the host's to give.
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			listeners.Add (call);
		}

		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray ())
				call ();
		}
	}
}

namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent {
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class VerticalLayoutGroup : MonoBehaviour {
	}

	public class ScrollRect : MonoBehaviour {
		public Transform content;
		public float verticalNormalizedPosition = 1f;

		public bool IsActive () {
			return isActiveAndEnabled;
		}
	}
}

namespace UnityEngine.EventSystems {

	public enum EventTriggerType {
		PointerDown,
	}

	/// <summary>Events a scene wires to a UI object beside its click; the host's player raises them.</summary>
	public class EventTrigger : MonoBehaviour {
		public class Entry {
			public EventTriggerType eventID;
			public UnityEngine.Events.UnityEvent callback = new UnityEngine.Events.UnityEvent ();
		}

		public List<Entry> triggers = new List<Entry> ();
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene (string sceneName) {
			Engine.LoadScene (sceneName);
		}
	}
}
