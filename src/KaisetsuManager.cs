/*
 * Subclasses call SetCorrectAnswer in Awake to store the answer and fill the button bar. The first
 * tap fades out the manga sprites, disables the collider, and brings in the background and
 * buttons; OnReturn reverses this. A chosen number sends OnCorrect only on a match, then the bar
 * closes and the KaisetsuKoma on this object is ended half a second later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The base for the explanation game panels: tapping hides the comic and shows the game, and
/// choosing a number ends the panel.
/// </summary>
public class KaisetsuManager : TouchObject {

	public GameObject mangaObjects;
	public KaisetsuGameBg gameBg;
	public KaisetsuButtonBar buttonBar;

	private int correctAnswer;

	private bool isShowManga = true;

	public void SetCorrectAnswer(int ans){
		correctAnswer = ans;
		buttonBar.SetNumbers(ans);
	}

	public override void OnTouchDown(){
		OnMouseDown();
	}

	public override void OnTouchDrag(Vector2 tapPoint){
	}

	public override void OnTouchUp(){
	}

	void OnMouseDown(){
		if (isShowManga) {
			StartCoroutine("CloseManga");
			// The panel ignores further taps on itself until OnShowManga re-enables this collider.
			GetComponent<BoxCollider2D>().enabled = false;
			gameBg.OnShowBg();
			buttonBar.OnShow();
		}
	}

	public void OnShowManga(){
		StartCoroutine ("ShowManga");
		GetComponent<BoxCollider2D>().enabled = true;
		gameBg.OnCloseBg();
		buttonBar.OnClose();
	}

	IEnumerator CloseManga(){
		// Cleared at the start of the fade; ShowManga only sets it back once its own fade
		// finishes.
		isShowManga = false;
		SpriteRenderer[] srs = mangaObjects.GetComponentsInChildren<SpriteRenderer>();
		float a = 1f;
		while (a > 0f) {
			SetAlpha(srs, a);
			yield return null;
			a -= Time.deltaTime * 4f;
		}
		SetAlpha(srs, 0f);
	}

	IEnumerator ShowManga(){
		SpriteRenderer[] srs = mangaObjects.GetComponentsInChildren<SpriteRenderer>();
		float a = 0f;
		while (a < 1f) {
			SetAlpha(srs, a);
			yield return null;
			a += Time.deltaTime * 4f;
		}
		SetAlpha(srs, 1f);
		isShowManga = true;
	}

	private void SetAlpha(SpriteRenderer[] srs, float a){
		foreach (SpriteRenderer sr in srs) {
			Color newColor = sr.color;
			newColor.a = a;
			sr.color = newColor;
		}
	}

	public void OnSelectNumber(int number){
		if (correctAnswer == number) {
			SendMessageUpwards("OnCorrect");
		}
		// EndGame runs for every selection, right or wrong; only the OnCorrect message depends on
		// the match.
		StartCoroutine ("EndGame");
	}

	IEnumerator EndGame(){
		buttonBar.OnClose ();
		yield return new WaitForSeconds(0.5f);
		// Requires a KaisetsuKoma on the same GameObject.
		KaisetsuKoma koma = GetComponent<KaisetsuKoma>();
		koma.EndKoma();
	}

	public void OnReturn(){
		OnShowManga ();
	}

}
