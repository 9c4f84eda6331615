/*
 * Dim overlay shown behind an enlarged card: releasing a touch on it destroys the first big-size
 * IncentiveCard found and sends CloseBlack upwards, such as to BinderManager's fade-out.
 */
using UnityEngine;

public class BinderBlackScreen : TouchObject {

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
		DeleteBigCard ();
		SendMessageUpwards ("CloseBlack");
	}

	void DeleteBigCard()
	{
		IncentiveCard[] incentiveCards = FindObjectsOfType<IncentiveCard> ();
		foreach (IncentiveCard incentiveCard in incentiveCards) {
			if (incentiveCard.isBigSize) {
				Destroy (incentiveCard.gameObject);
				break;
			}
		}
	}
}
