/*
 * An answer button that shows a number. Pressing swaps to offSprite and plays a sound. Releasing
 * restores onSprite and sends OnSelectNumber with its number up the hierarchy, where
 * KaisetsuManager compares it with the correct answer.
 */
using UnityEngine;

public class KaisetsuButton : TouchObject {

	private int number;
	public NumberSprite numberSprite;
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
		SendMessageUpwards("OnSelectNumber", number);
		FindObjectOfType<SoundManager>().PlayKaisetsuSelect();
	}

	/// <summary>
	/// Until this is called, number keeps its default of 0.
	/// </summary>
	public void SetNumber(int n){
		number = n;
		numberSprite.SetNumber (number);
	}
}
