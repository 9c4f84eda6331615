/*
 * A drawn gacha card: creating it plays the card-out sound, its two renderers take the front and
 * back images, and OnClosePocketFront and OnEndGacha are passed on to the scene's GachaManager.
 */
using UnityEngine;

public class GachaCard : MonoBehaviour {

	public SpriteRenderer front;
	public SpriteRenderer back;

	void Awake()
	{
		FindObjectOfType<SoundManager> ().PlayOutCard ();
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetSprite(Sprite front, Sprite back)
	{
		this.front.sprite = front;
		this.back.sprite = back;
	}

	public SpriteRenderer GetFrontRenderer()
	{
		return front;
	}

	public SpriteRenderer GetBackRenderer()
	{
		return back;
	}

	public void OnClosePocketFront()
	{
		FindObjectOfType<GachaManager> ().OnClosePocketFront ();
	}

	public void OnEndGacha()
	{
		FindObjectOfType<GachaManager> ().OnEndGacha ();
	}
}
