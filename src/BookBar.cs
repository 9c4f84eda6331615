/*
 * Turns a vertical drag into a 0-to-1 value for a parent. The bar follows the finger or mouse on Y
 * only, clamped between -2.2 and -0.6. Each move sends the bar's position upward as
 * OnMoveMondaiBar when isMondai is set, or as OnMoveKaisetsuBar otherwise. Touch and mouse paths
 * share DragObjet, and both stop while any ExitModal exists in the scene.
 */
using UnityEngine;

public class BookBar : TouchObject
{
    private const float maxY = -0.6f;
    private const float minY = -2.2f;
    public bool isMondai;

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
        // The scene is searched on every call, so dragging stays frozen for as long as any
        // ExitModal object is present.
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

        // Maps the clamped Y onto 0..1: minY gives 0, maxY gives 1, and -1.4 gives 0.8 / 1.6 =
        // 0.5.
        var sentValue = (tapPoint.y - minY) / (maxY - minY);
        if (isMondai) {
            SendMessageUpwards("OnMoveMondaiBar", sentValue);
        }
        else {
            SendMessageUpwards("OnMoveKaisetsuBar", sentValue);
        }
    }

    void OnMouseUp()
    {
        if (!Enable()) {
            return;
        }
    }
}
