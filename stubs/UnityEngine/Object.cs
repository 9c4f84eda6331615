// Stand-in for the Unity engine's object model: Object, GameObject, Component and Transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return o != null;
		}

		public override bool Equals (object other) {
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode () {
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		}

		public override string ToString () {
			return name + " (" + GetType ().Name + ")";
		}

		internal Object ShallowCopy () {
			return (Object)MemberwiseClone ();
		}

		public static void Destroy (Object obj) {
			Engine.Destroy (obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return (T)FindObjectOfType (typeof(T));
		}

		public static Object FindObjectOfType (Type type) {
			return FindObjectsOfType (type).FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return FindObjectsOfType (typeof(T)).Cast<T> ().ToArray ();
		}

		public static Object[] FindObjectsOfType (Type type) {
			var found = new List<Object> ();
			foreach (GameObject go in Engine.Live ()) {
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType (go))
					found.Add (go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c) && !c.destroyed)
						found.Add (c);
			}
			return found.ToArray ();
		}

		public static T Instantiate<T> (T original) where T : Object {
			return (T)Engine.Instantiate (original);
		}

		public static Object Instantiate (Object original) {
			return Engine.Instantiate (original);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool activeSelfFlag = true;
		internal bool keep;
		internal bool isAsset;
		internal int order;
		public Transform transform;
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object") {
		}

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.Register (this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return activeSelfFlag; }
		}

		public bool activeInHierarchy {
			get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive (value); }
		}

		/// <summary>
		/// Activating only runs any pending Awake and deactivating only stops coroutines, unlike
		/// Unity, which also sends OnEnable and OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			if (activeSelfFlag == value)
				return;
			activeSelfFlag = value;
			if (value)
				Engine.Wake (this);
			else
				Engine.StopInactiveCoroutines ();
		}

		public T GetComponent<T> () {
			return (T)(object)GetComponent (typeof(T));
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed);
		}

		public T[] GetComponents<T> () {
			return components.Where (c => c is T && !c.destroyed).Cast<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> () {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) {
			var found = new List<T> ();
			Collect (this, found, includeInactive);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found, bool includeInactive) {
			if (!includeInactive && !go.activeInHierarchy)
				return;
			found.AddRange (go.GetComponents<T> ());
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, found, includeInactive);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (!Engine.Building && !isAsset && activeInHierarchy)
				Engine.Wake (this);
			return c;
		}

		public void SendMessage (string methodName, object value = null) {
			if (!Engine.Send (this, methodName, value))
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards (string methodName, object value = null) {
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy)
					received |= Engine.Send (t.gameObject, methodName, value);
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name) {
			return Engine.Live ().FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public Component GetComponent (Type type) {
			return gameObject.GetComponent (type);
		}

		public T[] GetComponents<T> () {
			return gameObject.GetComponents<T> ();
		}

		public T GetComponentInChildren<T> () {
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) {
			return gameObject.GetComponentsInChildren<T> (includeInactive);
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage (methodName, value);
		}

		public void SendMessageUpwards (string methodName, object value = null) {
			gameObject.SendMessageUpwards (methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;

		public bool isActiveAndEnabled {
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine (System.Collections.IEnumerator routine) {
			return Engine.StartCoroutine (this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName, object value = null) {
			var method = Engine.FindMethod (GetType (), methodName);
			if (method == null) {
				Debug.Log ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = method.GetParameters ().Length == 1 ? new[] { value } : null;
			return Engine.StartCoroutine (this, (System.Collections.IEnumerator)Engine.Call (this, method, args), methodName);
		}

		public void StopCoroutine (string methodName) {
			Engine.StopCoroutines (this, methodName);
		}

	}

	public class Transform : Component, System.Collections.IEnumerable {
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		public void SetParent (Transform newParent, bool worldPositionStays = true) {
			Vector3 world = position;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			if (worldPositionStays)
				position = world;
			if (newParent != null && newParent.gameObject.activeInHierarchy && !Engine.Building)
				Engine.Wake (gameObject);
		}

		/// <summary>
		/// The world position is the parent's position plus localPosition and ignores the parent's
		/// rotation and scale, unlike Unity, which applies both.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		/// <summary>
		/// The angles are simply added, unlike Unity, which composes the rotation as a quaternion
		/// in local space by default.
		/// </summary>
		public void Rotate (Vector3 euler) {
			eulerAngles += euler;
		}

		public System.Collections.IEnumerator GetEnumerator () {
			return children.ToList ().GetEnumerator ();
		}
	}

	public sealed class Coroutine {
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class PropertyAttribute : Attribute {
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is dropped, so AddComponent adds no required component, unlike Unity, which
		/// adds the missing one.
		/// </summary>
		public RequireComponent (Type type) {
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}
}
