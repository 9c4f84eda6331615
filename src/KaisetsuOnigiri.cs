/*
 * A draggable item that follows the pointer with y kept at or above -1. It plays take and fall
 * sounds and hides the tap finger when grabbed.
 */
using UnityEngine;

public class KaisetsuOnigiri : TouchObject {	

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

	public void SetRandomPosition(){
		Vector3 newPos = transform.position;
		// Float Random.Range includes its ends, so placement falls in x -3.5..3.5 and y -1..2,
		// inside the area the drag clamp allows.
		newPos.x = Random.Range (-3.5f, 3.5f);
		newPos.y = Random.Range (MIN_Y, 2f);
		transform.position = newPos;
	}
}
