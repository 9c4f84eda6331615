/*
 * A draggable bird that sits on one of two horizontal lines. InitPosition lays birds out by row
 * and index, and dragging follows the pointer with no clamp. On release the bird snaps to the
 * upper or lower line, depending on which side of y 0.75 it was dropped.
 */
using UnityEngine;

public class KaisetsuBird : TouchObject {

	private const float birdSize = 1f;
	private const float densenTopY = 2.5f;
	private const float densenBottomY = -1f;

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
		Vector3 newPos = transform.position;
		// A drop at y 1.0 snaps to 2.5; a drop at 0.75 or below snaps to -1.
		newPos.y = 0.75f < newPos.y? densenTopY : densenBottomY;
		transform.position = newPos;
		FindObjectOfType<SoundManager>().PlayKaisetsuFall();
	}

	void Drag(Vector2 position){
		
		Vector3 newPos = position;
		newPos.z = transform.position.z;
		transform.position = newPos;
	}

	public void InitPosition(bool top, int index){
		Vector3 newPos = transform.position;
		newPos.y = top ? densenTopY : densenBottomY;
		// Top birds run rightward from x -3 and bottom birds run leftward from x 3, one unit
		// apart. Index 2 gives x -1 on top and x 1 below.
		newPos.x = top ? -3f + index * birdSize : 3f - index * birdSize;
		transform.position = newPos;
	}
}
