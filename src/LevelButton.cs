/*
 * A level button. A press marks it pressed and plays a sound. Release sends
 * OnOpenMondaishuCanceled for a close button or for a release without a press, and otherwise sends
 * OnOpenMondaishuSelected with level when isClickable is set. Escape cancels as well, but only on
 * close buttons.
 */
using UnityEngine;

public class LevelButton : TouchObject
{
    public bool isCloseBtn;
    public int level;
    private bool pressed;
    public bool isClickable;

	public override void Start()
	{
	}

	public override void Update()
	{
        if (isCloseBtn && Input.GetKeyDown(KeyCode.Escape)) {
            SendMessageUpwards("OnOpenMondaishuCanceled");
        }
	}

    public override void OnTouchDown()
    {
        OnMouseDown();
    }

    public override void OnTouchUp()
    {
        OnMouseUp();
    }

    void OnMouseDown()
    {
        pressed = true;
        FindObjectOfType<SoundManager>().PlayMenuSelect();
    }

    void OnMouseUp()
    {
        // A pressed button that is neither a close button nor clickable sends nothing; pressed is
        // cleared in every case.
        if (isCloseBtn || !pressed) {
            SendMessageUpwards("OnOpenMondaishuCanceled");
        }
        else if (isClickable && pressed) {
            SendMessageUpwards("OnOpenMondaishuSelected", level);
        }
        pressed = false;
    }
}
