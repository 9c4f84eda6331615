/*
 * A draggable piece that follows the pointer with y clamped to at least -1 and plays take and fall
 * sounds. SetPosition places pieces in rows of five.
 */
using UnityEngine;

public class KaisetsuDorayaki : TouchObject {
	
	private const float MIN_Y = -1f;

	public override void Start () {
	}
	
	public override void Update () {
	}

	public override void OnTouchDown(){
		OnMouseDown();
	}

	public override void OnTouchDrag(Vector2 tapPoint){
		Drag(tapPoint);	
	}

	public override void OnTouchUp(){
		OnMouseUp();
	}

	void OnMouseDown () {
		FindObjectOfType<SoundManager>().PlayKaisetsuTake();
		SendMessageUpwards("HideFinger");
	}
	
	void OnMouseDrag(){
		Drag(Camera.main.ScreenToWorldPoint(Input.mousePosition));
	}
	
	void OnMouseUp(){
		FindObjectOfType<SoundManager>().PlayKaisetsuFall();
	}
	
	void Drag(Vector2 position){
		Vector3 newPos = position;
		if (newPos.y < MIN_Y) {
			newPos.y = MIN_Y;
		}
		newPos.z = transform.position.z;
		transform.position = newPos;
	}
	
	public void SetPosition(int index){
		Vector3 newPos = transform.position;
		// Pieces sit one unit apart from x -2, five per row. Index 7 gives x 0 and y 1, so later
		// rows stack upward.
		newPos.x = -2f + (index % 5);
		newPos.y = (index / 5) * 1;
		transform.position = newPos;
	}
}
