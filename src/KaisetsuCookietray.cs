/*
 * A draggable cookie tray held at or above y -1 while it is dragged. Its sprite is chosen by
 * count, and SetPosition lays trays on a three-column grid.
 */
using UnityEngine;

public class KaisetsuCookietray : TouchObject {
	
	private const float traySizeX = 3f;
	private const float traySizeY = 2.5f;
	private const float MIN_Y = -1f;
	public Sprite[] traySprites;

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

	public void SetTraySprite(int num){
		// The sprite index is num - 4, so num 4 maps to the first sprite and num must be at least
		// 4.
		GetComponent<SpriteRenderer>().sprite = traySprites[num - 4];
	}

	public void SetPosition(int index){
		Vector3 newPos = transform.position;
		// Cells are 3 by 2.5 from (-3, 3). Index 5 is column 2, row 1, giving x 3 and y 0.5.
		newPos.x = -3f + (index % 3) * traySizeX;
		newPos.y = 3f - (index / 3) * traySizeY;
		transform.position = newPos;
	}
}
