/*
 * A draggable coin worth 1 or 10, whose sprite and random start position are set by SetYen.
 * Dragging follows the pointer but keeps y at or above -1.
 */
using UnityEngine;

public class KaisetsuCoin : TouchObject {
	
	private const float MIN_Y = -1f;
	public Sprite oneYen;
	public Sprite tenYen;
	
	private int yen;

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

	public void SetYen(bool isOne){
		// Call once after instantiation: this one call sets the value, chooses the sprite and
		// scatters the coin.
		yen = isOne ? 1 : 10;
		GetComponent<SpriteRenderer>().sprite = isOne ? oneYen : tenYen;
		SetRandomPosition ();
	}

	private void SetRandomPosition(){
		Vector3 newPos = transform.position;
		// Float Random.Range includes both ends, so coins land in x -3..3 and y -2..4. A coin can
		// therefore start below the drag floor of -1.
		newPos.x = Random.Range (-3f, 3f);
		newPos.y = Random.Range (-2f, 4f);
		transform.position = newPos;
	}
	
}
