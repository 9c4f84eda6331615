/*
 * A drag slider like BookBar. Y is clamped between 0.3 and 2.3, and the position is sent upward as
 * ChangeLight with a 0-to-1 value. Touch and mouse dragging are both blocked while an ExitModal
 * exists.
 */
using UnityEngine;

public class LightBar : TouchObject
{
    private const float maxY = 2.3f;
    private const float minY = 0.3f;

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
        if (!Enable()) {
            return;
        }
        DragObjet(tapPoint);
    }

    public override void OnTouchUp()
    {
        OnMouseUp();
    }

    bool Enable()
    {
        // The scene is searched on every event, so any ExitModal present disables dragging.
        var exitModal = FindObjectOfType<ExitModal>();
        if (exitModal != null) {
            return false;
        }
        return true;
    }

    void OnMouseDown()
    {
        if (!Enable()) {
            return;
        }
    }

    void OnMouseDrag()
    {
        if (!Enable()) {
            return;
        }
        Vector3 tapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        DragObjet(tapPoint);
    }

    void DragObjet(Vector3 tapPoint)
    {
        if (tapPoint.y > maxY) {
            tapPoint.y = maxY;
        }
        if (tapPoint.y < minY) {
            tapPoint.y = minY;
        }
        var pos = transform.position;
        pos.y = tapPoint.y;
        transform.position = pos;

        // The range is 2.0, so Y 1.3 gives 0.5 and Y 0.8 gives 0.25.
        var sentValue = (tapPoint.y - minY) / (maxY - minY);
        SendMessageUpwards("ChangeLight", sentValue);
    }

    void OnMouseUp()
    {
        if (!Enable()) {
            return;
        }
    }
}
