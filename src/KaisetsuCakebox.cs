/*
 * A draggable cake box that is never dragged below y -1. SetCakeboxSprite picks its image by
 * count, and SetPosition places it on a three-column grid.
 */
using UnityEngine;

public class KaisetsuCakebox : TouchObject {

	private const float cakeSizeX = 3f;
	private const float cakeSizeY = 2.5f;
	private const float MIN_Y = -1f;
	public Sprite[] cakeboxSprites;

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

	public void SetCakeboxSprite(int num){
		// num is 1-based: num 1 uses the first sprite, so num must be between 1 and the array
		// length.
		GetComponent<SpriteRenderer>().sprite = cakeboxSprites[num - 1];
	}

	public void SetPosition(int index){
		Vector3 newPos = transform.position;
		// Cells are 3 wide and 2.5 tall from (-4, 3). Index 4 is column 1, row 1, giving x -1 and
		// y 0.5.
		newPos.x = -4f + (index % 3) * cakeSizeX;
		newPos.y = 3f - (index / 3) * cakeSizeY;
		transform.position = newPos;
	}
}
