/*
 * Drives the card binder screen: a volume and a page choose the six card slots, tab, title and
 * page-number sprites that are shown. Tabs send OnSelectTab to turn the page. Tapping an owned
 * card opens one enlarged copy and fades in the black overlay, whose collider then takes taps
 * until CloseBlack fades it out. Ownership flags come from WebAPI and images from WWWFileLoader.
 */
using UnityEngine;
using System.Collections;

public class BinderManager : MonoBehaviour {

	private int vol = 1;
	private int page;
	public IncentiveCard bigCardPrefab;
	public SpriteRenderer binderPageSpriteRenderer;
	public Sprite[] binderPageNumbers;
	public SpriteRenderer volNumberSpriteRenderer;
	public SpriteRenderer titleSpriteRenderer;
	public IncentiveCard[] binderCards;
	public BinderTab[] tabs;
	public SpriteRenderer black;

	/// <summary>
	/// The overlay starts untouchable. Store builds hide the first tab, which matches the
	/// page-number offset in RefreshPage.
	/// </summary>
	void Awake () {
		black.gameObject.GetComponent<BoxCollider2D> ().enabled = false;

		if (Defines.isAppStoreGooglePlayBuild ()) {
			tabs [0].gameObject.SetActive (false);
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void OnSelectTab(int index)
	{
		transform.GetChild (0).GetComponent<Animator> ().Play ("binder_next");
		FindObjectOfType<SoundManager> ().PlayPage ();
		SetBinder (index + 1);
	}

	/// <summary>
	/// Does nothing while any enlarged card exists, so only one can be open at a time; the tapped
	/// card must also be among the scene's IncentiveCards.
	/// </summary>
	public void OnSelectCard(IncentiveCard incentiveCard)
	{
		foreach (IncentiveCard ic in FindObjectsOfType<IncentiveCard> ()) {
			if (ic.isBigSize) {
				return;
			}
		}

		foreach (IncentiveCard ic in FindObjectsOfType<IncentiveCard> ()) {
			if (ic == incentiveCard) {
				IncentiveCard bigCard = Instantiate (bigCardPrefab);
				bigCard.SetCardImage (incentiveCard);

				// Page 6 holds indices 30 to 35, and only those big cards get the kira effect.
				if (page == 6) {
					bigCard.ShowKiraEffect ();
				}

				ShowBlack ();
			}
		}
	}

	public void SetBinder(int page) {
		SetBinder (vol, page);
	}

	public void SetBinder(int vol, int page) {
		this.vol = vol;
		this.page = page;
		RefreshPage ();
	}

	public void RefreshPage()
	{
		WWWFileLoader wWWFileLoader = FindObjectOfType<WWWFileLoader> ();
		wWWFileLoader.ChangeBinderNumberSprite (volNumberSpriteRenderer, vol);
		wWWFileLoader.ChangeBinderTitleSprite (titleSpriteRenderer, vol, page);

		for (int i = 0; i < tabs.Length; i++) {
			wWWFileLoader.GetBinderTabSprite (tabs [i], vol, i+1, false);
			wWWFileLoader.GetBinderTabSprite (tabs [i], vol, i+1, true);
		}

		bool [] cards = FindObjectOfType<WebAPI> ().GetCardInfo (vol);
		for (int i = 0; i < binderCards.Length; i++) {
			binderCards [i].gameObject.SetActive (false);
			// Six slots per page: page 3, slot 2 reads index (3-1)*6+2 = 14. Each slot is hidden
			// first, and only owned cards are cleared and get sprite requests.
			int cardIndex = (page - 1) * 6 + i;
			if (cards [cardIndex]) {
				binderCards [i].ClearCard ();
				wWWFileLoader.GetCardUrlSprite (binderCards [i].GetFrontSpriteRenderer (), vol, cardIndex, false);
				wWWFileLoader.GetCardUrlSprite (binderCards [i].GetBaclSpriteRenderer (), vol, cardIndex, true);
			}
		}

		// Store builds index one lower, so page 2 uses binderPageNumbers[0].
		if (Defines.isAppStoreGooglePlayBuild ()) {
			binderPageSpriteRenderer.sprite = binderPageNumbers [page - 2];
		} else {
			binderPageSpriteRenderer.sprite = binderPageNumbers [page - 1];
		}
	}

	public void ShowBlack()
	{
		black.gameObject.GetComponent<BoxCollider2D> ().enabled = true;
		StartCoroutine ("__ShowBlack");
	}

	/// <summary>
	/// Alpha follows elapsed time up to 0.5 over about half a second; the final set pins it
	/// exactly, because the last frame can overshoot.
	/// </summary>
	IEnumerator __ShowBlack()
	{
		float t = 0f;
		while (t < 0.5f) {
			t += Time.deltaTime;
			SetColorAlpha (black, t);
			yield return null;
		}
		SetColorAlpha (black, 0.5f);
	}

	public void CloseBlack()
	{
		black.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		StartCoroutine ("__CloseBlack");
	}

	IEnumerator __CloseBlack() 
	{
		float t = 0.5f;
		while (t > 0) {
			t -= Time.deltaTime;
			SetColorAlpha (black, t);
			yield return null;
		}
		SetColorAlpha (black, 0f);
	}

	private void SetColorAlpha(SpriteRenderer sr, float a)
	{
		Color color = sr.color;
		color.a = a;
		sr.color = color;
	}
}
