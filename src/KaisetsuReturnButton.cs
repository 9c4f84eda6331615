/*
 * A button that shows offSprite while pressed and onSprite on release. It then sends OnReturn
 * upward, where KaisetsuManager brings the comic back and hides the game.
 */
using UnityEngine;

public class KaisetsuReturnButton : TouchObject {

	public Sprite onSprite;
	public Sprite offSprite;

	public override void Start () {
	}
	
	public override void Update () {
	}

	public override void OnTouchDown(){
		OnMouseDown();
	}

	public override void OnTouchDrag(Vector2 tapPoint){
	}

	public override void OnTouchUp(){
		OnMouseUp();
	}

	void OnMouseDown () {
		GetComponent<SpriteRenderer>().sprite = offSprite;
		FindObjectOfType<SoundManager>().PlayKaisetsuPushButton();
	}

	void OnMouseDrag(){
	}

	void OnMouseUp(){
		GetComponent<SpriteRenderer>().sprite = onSprite;
		SendMessageUpwards("OnReturn");
	}

}
