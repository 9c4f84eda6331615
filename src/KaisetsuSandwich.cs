/*
 * A draggable sandwich. A press plays a take sound and sends HideFinger upward. Dragging by touch
 * or mouse moves it to the pointer with Y kept at or above -1, and release plays a fall sound.
 * SetRandomPosition scatters it at spawn within the same lower limit.
 */
using UnityEngine;

public class KaisetsuSandwich : TouchObject
{
    const float MIN_Y = -1.0f;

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
        Drag(tapPoint);
    }

    public override void OnTouchUp()
    {
        OnMouseUp();
    }

    void OnMouseDown()
    {
        FindObjectOfType<SoundManager>().PlayKaisetsuTake();
        SendMessageUpwards("HideFinger");
    }

    void OnMouseDrag()
    {
        var tapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Drag(tapPoint);
    }

    void OnMouseUp()
    {
        FindObjectOfType<SoundManager>().PlayKaisetsuFall();
    }

    void Drag(Vector2 position)
    {
        // The cast keeps X and Y; Z is then restored from the current transform, so draw depth
        // does not change while dragging.
        var newPosition = (Vector3)position;
        if (newPosition.y < MIN_Y) {
            newPosition.y = MIN_Y;
        }
        newPosition.z = transform.position.z;
        transform.position = newPosition;
    }

    public void SetRandomPosition()
    {
        var position = transform.position;
        position.x = Random.Range(-3.5f, 3.5f);
        // The float Random.Range includes both ends, so spawn Y is -1 to 2 and X is -3.5 to 3.5.
        position.y = Random.Range(MIN_Y, 2.0f);
        transform.position = position;
    }
}
