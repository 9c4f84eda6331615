/*
 * A button that does nothing on press; on release it plays the menu select sound and sends the
 * message named in callFunction up the hierarchy.
 */
using UnityEngine;

public class KukuButton : TouchObject
{
    public string callFunction;

	public override void Start()
	{
	}

	public override void Update()
	{
	}

    public override void OnTouchDown()
    {
        OnMouseDown();
    }

    public override void OnTouchDrag(Vector2 tapPoint)
    {
    }

    public override void OnTouchUp()
    {
        OnMouseUp();
    }

    void OnMouseDown()
    {
    }

    void OnMouseUp()
    {
        FindObjectOfType<SoundManager>().PlayMenuSelect();
        // The receiver is chosen only by this string, so renaming the target method is not caught
        // at compile time.
        SendMessageUpwards(callFunction);
    }
}
