/*
 * Awake activates the opening object, schedules this button's destruction and starts the opening
 * BGM through the scene's SoundManager. Pressing swaps the sprite to the off image, and releasing
 * activates the opening and destroys the button.
 */
using UnityEngine;

public class OpeningStartButton : TouchObject
{
	public GameObject opening;
	public Sprite off;

	// Use this for initialization
	public override void Awake ()
	{
		this.opening.gameObject.SetActive (true);
		Destroy (this.gameObject);
		FindObjectOfType<SoundManager> ().PlayBGMOpening ();
	}

	public override void Start ()
	{
	}
	
	// Update is called once per frame
	public override void Update ()
	{
	}

	//TouchObject
	public override void OnTouchDown ()
	{
		OnMouseDown ();
	}
	
	public override void OnTouchDrag (Vector2 tapPoint)
	{
	}
	
	public override void OnTouchUp ()
	{
		OnMouseUp ();
	}

	//Component
	void OnMouseDown ()
	{
		this.GetComponent<SpriteRenderer> ().sprite = this.off;
	}

	void OnMouseUp ()
	{
		this.opening.gameObject.SetActive (true);
		Destroy (this.gameObject);
	}
}
