/*
 * A touchable card with front and back sprites. A big-size card flips between its faces when
 * released, by playing an Animator state and toggling isFront. A small card sends OnSelectCard
 * upward with itself so a parent can react. Touch callbacks from TouchObject are routed into the
 * same mouse handlers, so both input paths share one code path.
 */
using UnityEngine;

public class IncentiveCard : TouchObject {

	public bool isBigSize;
	public ParticleSystem particleSystem;
	public SpriteRenderer frontSpriteRenderer;
	public SpriteRenderer backSpriteRenderer;

	/// <summary>
	/// Tracks which face is showing: a release plays the animation for the opposite face and then
	/// inverts this flag.
	/// </summary>
	private bool isFront = true;
	private bool pressed = false;

	public override void Awake () {
		// The particle object stays hidden until ShowKiraEffect turns it on.
		if (particleSystem != null) {
			particleSystem.gameObject.SetActive (false);
		}
	}
	
	public override void Start () {
	}

	public override void Update () {
		if (isBigSize) {
			if (Input.GetMouseButtonUp (0) && !pressed) {
			}
		}
	}

	public override void OnTouchDown(){
		OnMouseDown();
	}

	public override void OnTouchDrag(Vector2 tapPoint){
	}

	public override void OnTouchUp(){
		OnMouseUp();
	}

	void OnMouseDown(){
		pressed = true;
	}

	void OnMouseUp(){
		if (isBigSize) {
			GetComponent<Animator>().Play(isFront ? "card_show_back" : "card_show_front");
			isFront = !isFront;
		}else{
			SendMessageUpwards("OnSelectCard", this);
		}
		pressed = false;
	}

	public void SetCardImage(IncentiveCard incentiveCard){
		// Copies another card's current front and back sprites onto this card's renderers.
		SetCardImage(incentiveCard.GetFrontSprite(), incentiveCard.GetBaclSprite());
	}

	public void SetCardImage(Sprite front, Sprite back){
		frontSpriteRenderer.sprite = front;
		backSpriteRenderer.sprite = back;
	}

	public Sprite GetFrontSprite(){
		return frontSpriteRenderer.sprite;
	}

	public Sprite GetBaclSprite(){
		return backSpriteRenderer.sprite;
	}

	public SpriteRenderer GetFrontSpriteRenderer(){
		return frontSpriteRenderer;
	}

	public SpriteRenderer GetBaclSpriteRenderer(){
		return backSpriteRenderer;
	}

	public void ShowKiraEffect(){
		particleSystem.gameObject.SetActive (true);
	}

	public void ClearCard(){
		frontSpriteRenderer.sprite = null;
		backSpriteRenderer.sprite = null;
	}

}
