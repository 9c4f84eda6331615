/*
 * Downloads binder, tab and card images over HTTP and puts them on sprite renderers, UI images or
 * BinderTab objects. The static Get*Url methods build paths relative to a base URL. Each public
 * method adds the dev or live base, chosen by Debug.isDebugBuild, and starts a coroutine here that
 * waits for the WWW request and turns the whole texture into a sprite. Calls return at once, and
 * the sprite appears when the download completes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WWWFileLoader : MonoBehaviour {

	private const string ResoucesUrlDev = "http://dev.contents.example/numbergame/";
	private const string ResoucesUrl = "http://contents.example/numbergame/";

	void Awake () {
		// Kept across scene loads so that coroutines started here go on running when the scene
		// changes.
		DontDestroyOnLoad (gameObject);
	}

	public static string GetBinderNumberUrl(int vol){
		return string.Format ("vol{0}/number.png", vol);
	}

	public static string GetBinderTabUrl(int vol, int page, bool isOn){

		// isOn picks the plain file or the '_off' file, e.g. vol 2, page 3 and off give
		// 'vol2/tab_3_off.png'.
		return string.Format ("vol{0}/tab_{1}{2}.png", vol, page, (isOn ? string.Empty : "_off"));
	}

	public static string GetBinderTitleUrl(int vol, int page){

		return string.Format ("vol{0}/title_{1}.png", vol, page);
	}

	public static string GetCardUrl(int vol, int index, bool isBack){
		// index is zero-based, so one is added and the result is padded to three digits, e.g. vol
		// 1, index 4 with isBack give 'vol1/card/card_005r.png'.
		return string.Format ("vol{0}/card/card_{1:D3}{2}.png", vol, index + 1, (isBack ? "r" : string.Empty));
	}

	public static string GetBinderUrl(int vol){
		return string.Format ("vol{0}/binder.png", vol);
	}
		
	private IEnumerator LoadBinderNumberSprite(SpriteRenderer sr, string url){
		WWW www = new WWW(url);
		yield return www;
		
		// The rectangle covers the full texture, and the pivot (0.5, 0.5) centres the sprite on
		// it.
		sr.sprite = Sprite.Create (www.texture, new Rect (0f, 0f, www.texture.width, www.texture.height), new Vector2 (0.5f, 0.5f));
	}

	public void ChangeBinderNumberSprite(SpriteRenderer sr, int vol){
		string url = (Debug.isDebugBuild ? ResoucesUrlDev : ResoucesUrl) + GetBinderNumberUrl (vol);
		StartCoroutine (LoadBinderNumberSprite (sr, url));
	}


	private IEnumerator LoadBinderTitleSprite(SpriteRenderer sr, string url){
		WWW www = new WWW(url);
		yield return www;

		sr.sprite = Sprite.Create (www.texture, new Rect (0f, 0f, www.texture.width, www.texture.height), new Vector2 (0.5f, 0.5f));
	}

	public void ChangeBinderTitleSprite(SpriteRenderer sr, int vol, int page){
		string url = (Debug.isDebugBuild ? ResoucesUrlDev : ResoucesUrl) + GetBinderTitleUrl (vol, page);
		StartCoroutine (LoadBinderTitleSprite (sr, url));
	}


	private IEnumerator LoadBinderTabSprite(BinderTab tab, string url, bool isOn){
		WWW www = new WWW(url);
		yield return www;

		// Slot 0 holds the on sprite and slot 1 the off sprite; only the on download calls
		// OnSetNewSprites.
		tab.SetTab (Sprite.Create (www.texture, new Rect (0f, 0f, www.texture.width, www.texture.height), new Vector2 (0.5f, 0.5f)), (isOn ? 0 : 1));
		if(isOn)
			tab.OnSetNewSprites ();
	}

	public void GetBinderTabSprite(BinderTab tab, int vol, int page, bool isOn){
		string url = (Debug.isDebugBuild ? ResoucesUrlDev : ResoucesUrl) + GetBinderTabUrl (vol, page, isOn);
		StartCoroutine (LoadBinderTabSprite (tab, url, isOn));
	}


	private IEnumerator LoadCardUrlSprite(SpriteRenderer sr, string url){
		WWW www = new WWW(url);
		yield return www;

		sr.sprite = Sprite.Create (www.texture, new Rect (0f, 0f, www.texture.width, www.texture.height), new Vector2 (0.5f, 0.5f));

		// The renderer's parent is shown only after the sprite is set, so the card appears already
		// textured.
		sr.gameObject.transform.parent.gameObject.SetActive(true);
	}

	public void GetCardUrlSprite(SpriteRenderer sr, int vol, int index, bool isBack){
		string url = (Debug.isDebugBuild ? ResoucesUrlDev : ResoucesUrl) + GetCardUrl (vol, index, isBack);

		if(!Defines.isDKids())
			Debug.Log (">>> url " + url);

		StartCoroutine (LoadCardUrlSprite (sr, url));
	}

	private IEnumerator LoadBinderSprite(Image binder, string url){
		WWW www = new WWW(url);
		yield return www;

		binder.sprite = Sprite.Create (www.texture, new Rect (0f, 0f, www.texture.width, www.texture.height), new Vector2 (0.5f, 0.5f));

		// The Image is shown only once its downloaded sprite is in place.
		binder.gameObject.SetActive (true);
	}

	public void GetBinder(Image binder, int vol){
		string url = (Debug.isDebugBuild ? ResoucesUrlDev : ResoucesUrl) + GetBinderUrl(vol);
		StartCoroutine (LoadBinderSprite (binder, url));
	}
}
