using UnityEngine;

public class BinderCloseBtn : TouchObject {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape, which is also the Android back button, closes the binder the same way a tap
		// does.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnMouseUp ();
		}
	}

	public override void OnTouchDown ()
	{
		OnMouseDown();
	}

	public override void OnTouchDrag (Vector2 tapPoint)
	{
	}

	public override void OnTouchUp ()
	{
		OnMouseUp();
	}

	void OnMouseDown ()
	{
	}

	void OnMouseUp ()
	{
		// Handled by whichever ancestor defines OnCloseBinder.
		SendMessageUpwards ("OnCloseBinder");
	}
}
