using UnityEngine;

/// <summary>
/// Base class with empty virtual hooks that TouchManager calls; subclasses override only what they
/// need.
/// </summary>
public class TouchObject : MonoBehaviour {

	/// <summary>
	/// When two colliders overlap, a low-priority first hit gives way to the second one.
	/// </summary>
	public bool isPriorityLow;

	public virtual void Awake(){
	}

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void OnTouchDown(){
	}

	public virtual void OnTouchDrag(Vector2 tapPoint){
	}

	public virtual void OnTouchUp(){
	}
		
}
