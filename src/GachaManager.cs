/*
 * Runs the gacha scene. Awake decides whether this draw is a gold card, OnTapGacha starts the open
 * animation, OnGetCard picks and records a card, and OnEndGacha arms the collider. After that, a
 * tap starts the emt transition, and Update loads the Menu scene once it completes.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class GachaManager : TouchObject {

	public GachaCard gachaCardPrefab;
	public GameObject guide;
	public GameObject pocketFront;
	public BoxCollider2D boxCollider2D;
	public EMTransition emt;
	bool toMenu = false;

	public bool useGold = false;
	public int goaldCardIndex = 0;

	public override void Awake()
	{
		boxCollider2D.enabled = false;
		if (Global.GetInstance ().IsLoginBounus ()) {
			useGold = (Global.GetInstance ().LoginBounusCard () > 10);
		} else {
			bool[] cards = FindObjectOfType<WebAPI> ().GetCardInfo (Global.GetInstance ().GetVolForSelectMonth ());

			// Checks pages 2 to 5 (indices 6 to 29). A fully owned page j whose gold card 30+j is
			// missing makes this draw gold. With several such pages the last one wins: pages 2 and
			// 4 complete give index 33.
			for (int j=1; j<5; j++) {
				bool goaldCardGet = true;
				for (int i = 0; i < 6; i++) {
					if (!cards [j * 6 + i]) {
						goaldCardGet = false;
					}
				}
				if (goaldCardGet && !cards [30 + j]) {
					goaldCardIndex = 30 + j;
					useGold = true;
				}
			}
		}

		FindObjectOfType<Gacha> ().UseGacha (useGold);

		UnityEngine.Random.seed = ((int)Time.time) * 10000;

		FindObjectOfType<SoundManager> ().PlayBGMGacha ();
		FindObjectOfType<SoundManager> ().PlayFallGacha ();
	}

	// Use this for initialization
	public override void Start ()
	{
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		// Loads Menu only after the transition threshold reaches 1.
		if (toMenu && emt.threshold >= 1f) {
			System.GC.Collect ();
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Menu");
		}
	}

	public override void OnTouchDown ()
	{
	}

	public override void OnTouchDrag (Vector2 tapPoint)
	{
	}
 
	public override void OnTouchUp ()
	{
		OnMouseUp ();
	}

	void OnMouseDown ()
	{
	}

	void OnMouseUp ()
	{
		toMenu = true;
		emt.Play ();
	}

	public void OnTapGacha ()
	{
		FindObjectOfType<SoundManager> ().PlayTapGacha ();
		GetComponent<Animator> ().Play ("open_gacha");
	}

	public void OnClosePocketFront()
	{
		pocketFront.SetActive (false);
	}

	public void OnGetCard()
	{
		pocketFront.SetActive (true);
		GachaCard gachaCard = Instantiate (gachaCardPrefab);

		// The int overload excludes 30, so normal draws come from 7 to 29. A login bonus overrides
		// both the card and the volume.
		int randomCard = UnityEngine.Random.Range (7, 30);
		WWWFileLoader wWWFileLoader = FindObjectOfType<WWWFileLoader> ();
		int setCardVal = useGold ? goaldCardIndex : randomCard;
		int setCardVol = Global.GetInstance ().GetVolForSelectMonth ();

		if (Global.GetInstance ().IsLoginBounus ()) {
			setCardVal = Global.GetInstance ().LoginBounusCard ();
			setCardVol = Global.GetInstance ().LoginBounusVol ();
		}

		wWWFileLoader.GetCardUrlSprite (gachaCard.GetFrontRenderer (), setCardVol, setCardVal, false);
		wWWFileLoader.GetCardUrlSprite (gachaCard.GetBackRenderer (), setCardVol, setCardVal, true);

		FindObjectOfType<WebAPI> ().OnCardGetted (setCardVol, setCardVal);
	}

	public void OnEndGacha()
	{
		// Taps on the manager do nothing until this collider is enabled.
		boxCollider2D.enabled = true;
		FindObjectOfType<SoundManager> ().PlayGachaGet ();
	}
}
