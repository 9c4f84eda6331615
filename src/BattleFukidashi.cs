/*
 * Shows one battle problem as a bubble of two numbers and an operator sprite, fading all child
 * sprites in and out. SetMondai fills in the numbers and sets everything to alpha 0. ShowMondai
 * then plays a sound, fades to alpha 1 and sends OnShowMondai upward. CloseMondai fades back to 0.
 */
using UnityEngine;
using System.Collections;

public class BattleFukidashi : MonoBehaviour {
	
	public NumberSprite nsL;
	public NumberSprite nsR;
	public SpriteRenderer operatorSpriteRenderer;
	public Sprite[] operatorSprites;
	public float speed = 4f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetMondai(int l, int r, Global.OperatorType operatorType){
		nsL.SetNumber(l);
		nsR.SetNumber(r);
		// operatorSprites must be ordered like Global.OperatorType, since the enum value is the
		// index.
		operatorSpriteRenderer.sprite = operatorSprites[(int)operatorType];
		Alpha0();
	}
	
	private void Alpha0(){
		
		SpriteRenderer[] srs = GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer sr in srs){
			Color color = sr.color;
			color.a = 0f;
			sr.color = color;
		}
	}
	
	public void ShowMondai(){
		FindObjectOfType<SoundManager>().PlayBattleMondai();
		StartCoroutine("__ShowMondai");
	}

	IEnumerator __ShowMondai(){
		float a = 0f;
		while(a < 1f){
			// At speed 4 a fade takes about 0.25 seconds.
			a += Time.deltaTime * speed;
		
			foreach(SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>()){
				Color color = sr.color;
				color.a = a;
				sr.color = color;
			}

			yield return null;
		}
		
		// The last step can overshoot 1, so alpha is set to exactly 1.
		foreach(SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>()){
			Color color = sr.color;
			color.a = 1f;
			sr.color = color;
		}
		
		SendMessageUpwards("OnShowMondai");
		
	}
	
	public void CloseMondai(){
		StartCoroutine("__CloseMondai");
	}

	IEnumerator __CloseMondai(){
		float a = 1f;
		while(a > 0f){
			a -= Time.deltaTime * speed;
		
			foreach(SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>()){
				Color color = sr.color;
				color.a = a;
				sr.color = color;
			}

			yield return null;
		}
		
		foreach(SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>()){
			Color color = sr.color;
			color.a = 0f;
			sr.color = color;
		}
	}
	
	
}
