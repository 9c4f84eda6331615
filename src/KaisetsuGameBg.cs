/*
 * Fades the game background in and out through the material's _TintColor alpha while scrolling its
 * texture diagonally every frame. When a fade finishes and isShowFinger is set, it tells parents
 * to show or hide the tap finger.
 */
using UnityEngine;
using System.Collections;

public class KaisetsuGameBg : MonoBehaviour {

	private const float bgSpeed = 0.25f;

	private Material material;

	public bool isShowFinger = true;

	void Awake () {
		// Reading .material gives this renderer its own material instance, so scrolling and fading
		// leave the shared asset unchanged.
		material = GetComponent<MeshRenderer>().material;
		SetAlpha (0f);
	}

	void Start () {
	}

	void Update () {
		Vector2 offset = material.mainTextureOffset;
		offset.x -= Time.deltaTime * bgSpeed;
		offset.y += Time.deltaTime * bgSpeed;
		material.mainTextureOffset = offset;
	}

	public void OnShowBg(){
		StartCoroutine("ShowBg");
	}

	public void OnCloseBg(){
		StartCoroutine("CloseBg");
	}

	IEnumerator ShowBg(){
		float a = 0f;
		// At 4 per second, a fade takes about a quarter second.
		while (a < 1f) {
			SetAlpha (a);
			yield return null;
			a += Time.deltaTime * 4f;
		}
		SetAlpha (1f);
		if (isShowFinger) {
			SendMessageUpwards("ShowFinger");
		}
	}

	IEnumerator CloseBg(){
		float a = 1f;
		while (a > 0f) {
			SetAlpha (a);
			yield return null;
			a -= Time.deltaTime * 4f;
		}
		SetAlpha (0f);
		if (isShowFinger) {
			SendMessageUpwards("HideFinger");
		}
	}
	private void SetAlpha(float a){
		Color newColor = material.GetColor ("_TintColor");
		newColor.a = a;
		material.SetColor("_TintColor", newColor);
	}

}
