using UnityEngine;

public class GachaSuzu : TouchObject {

	bool isTouched = false;

	// Use this for initialization
	public override void Start ()
	{
	}

	// Update is called once per frame
	public override void Update ()
	{
	}

	public override void OnTouchDown ()
	{
	}

	public override void OnTouchDrag (Vector2 tapPoint)
	{
	}
	
	public override void OnTouchUp ()
	{
		OnMouseUp();
	}

	void OnMouseDown ()
	{
	}
	
	void OnMouseUp ()
	{
		// Only the first tap starts the gacha; later taps are ignored.
		if (!isTouched) {
			isTouched = true;
			SendMessageUpwards ("OnTapGacha");
		}
	}
}
