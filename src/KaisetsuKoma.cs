/*
 * A comic panel that fades in its background and character sprites, then reveals speech sprites
 * one per tap. After the last speech, a tap fades the panel out, destroys it and sends OnNextKoma
 * upward; every tap also sends OnTap. A game panel uses all child sprites as its fade-in list,
 * ignores taps here, and is ended by KaisetsuManager calling EndKoma.
 */
using UnityEngine;
using System.Collections;

public class KaisetsuKoma : TouchObject {

	public bool isGame;
	/// <summary>
	/// Once set, further taps cannot start a second close while the fade-out runs.
	/// </summary>
	private bool isClosed = false;
	/// <summary>
	/// True while a speech sprite fades in; taps during that window are ignored.
	/// </summary>
	private bool serifuShowFlag = false;
	private int serifuIndex = 0;

	public SpriteRenderer[] serifuSprites;
	public SpriteRenderer[] bgAndCharSprites;

	public override void Awake () {
		// Everything starts invisible so that ShowKoma can fade it in.
		SetAllSpriteAlpha (0f);
		if (isGame) {
			bgAndCharSprites = GetComponentsInChildren<SpriteRenderer>();
		}
	}

	public override void Start () {
		StartCoroutine ("ShowKoma");
	}

	public override void Update () {
	}
	
	public override void OnTouchDown(){
		OnMouseDown();
	}

	public override void OnTouchDrag(Vector2 tapPoint){}
	
	public override void OnTouchUp(){}

	IEnumerator ShowKoma(){
		float a = 0f;
		while (a < 1f) {
			a += Time.deltaTime * 4f;
			if (a > 1f) {
				a = 1f;
			}
			foreach (SpriteRenderer sr in bgAndCharSprites) {
				if (sr != null){
					SetSpriteAlpha(sr, a);
				}
			}
			yield return null;
		}
		// The first speech appears on its own once the panel is visible, so the first tap already
		// shows the second.
		NextSerifu ();
	}

	IEnumerator CloseKoma(){
		float a = 1f;
		while (a > 0f) {
			a -= Time.deltaTime * 4f;
			if (a <= 0f) {
				a = 0f;
			}
			SetAllSpriteAlphaDown(a);
			yield return null;
		}
		Destroy (this.gameObject);
	}

	void OnMouseDown(){
		if (isGame) {
			
		}else if (!serifuShowFlag && !isClosed) {
			// With three speech sprites, index 0 shows automatically, taps one and two show the
			// rest, and the third tap closes the panel.
			if (serifuIndex >= serifuSprites.Length){
				isClosed = true;
				EndKoma();
			}else{
				NextSerifu();
			}
		}
		SendMessageUpwards ("OnTap");
	}

	public void EndKoma(){
		StartCoroutine ("CloseKoma");
		SendMessageUpwards ("OnNextKoma");
	}

	private void NextSerifu(){
		serifuShowFlag = true;
		StartCoroutine ("ShowSerifu", serifuIndex);
		serifuIndex++;
	}

	IEnumerator ShowSerifu(int index){
		float a = 0f;
		while (a < 1f) {
			a += Time.deltaTime * 4f;
			SetSerifuSpriteAlpha (index, a);
			yield return null;
		}
		serifuShowFlag = false;
	}

	/// <summary>
	/// Only lowers alpha: each sprite takes the smaller of its current alpha and a, so speech never
	/// shown stays hidden during the fade-out.
	/// </summary>
	private void SetAllSpriteAlphaDown(float a){
		SpriteRenderer[] childSprites = GetComponentsInChildren<SpriteRenderer>();
		if (childSprites != null) {
			foreach (SpriteRenderer sr in childSprites) {
				SetSpriteAlpha(sr, sr.color.a > a ? a : sr.color.a);
			}
		}
	}

	private void SetAllSpriteAlpha(float a){
		SpriteRenderer[] childSprites = GetComponentsInChildren<SpriteRenderer>();
		if (childSprites != null) {
			foreach (SpriteRenderer sr in childSprites) {
				SetSpriteAlpha(sr, a);
			}
		}
	}

	private void SetSerifuSpriteAlpha(int index, float a){
		if (index < serifuSprites.Length) {
			SetSpriteAlpha (serifuSprites[index], a);
			SpriteRenderer[] childSrite = serifuSprites[index].GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer sr in childSrite){
				SetSpriteAlpha (sr, a);
			}
		}
	}

	private void SetSpriteAlpha(SpriteRenderer sr, float a){
		Color newColor = sr.color;
		newColor.a = a;
		sr.color = newColor;
	}

}
