/*
 * A draggable target. A press plays a take sound and sends HideFinger upward, dragging follows the
 * pointer with Y held at -1 or above, and release plays a fall sound. SetTargetSprite picks its
 * sprite from a value of 7 to 9. SetPosition lays targets out in a three-column grid.
 */
using UnityEngine;

public class KaisetsuTargetItem : TouchObject
{
    private const float targetSizeX = 3.0f;
    private const float targetSizeY = 2.5f;
    private const float MIN_Y = -1.0f;
    public Sprite[] targetSprites;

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
        var newPosition = (Vector3)position;
        if (newPosition.y < MIN_Y) {
            newPosition.y = MIN_Y;
        }
        newPosition.z = transform.position.z;
        transform.position = newPosition;
    }

    public void SetTargetSprite(int num)
    {
        // Expects num from 7 to 9, which maps to sprite indices 0 to 2.
        GetComponent<SpriteRenderer>().sprite = targetSprites[num - 7];
    }

    public void SetPosition(int index)
    {
        var position = transform.position;
        // Columns sit at x -3, 0 and 3, and rows step down 2.5 from y 3. For example, index 4
        // gives x = -3 + 1 * 3 = 0 and y = 3 - 1 * 2.5 = 0.5. Index 8 starts at y -2, below MIN_Y,
        // which only limits dragging.
        position.x = -targetSizeX + (index % 3) * targetSizeX;
        position.y = 3.0f - (index / 3) * targetSizeY;
        transform.position = position;
    }

}
