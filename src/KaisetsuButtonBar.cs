/*
 * Slides the row of answer buttons between a hidden y of -9 and a shown y of -3.75 using
 * coroutines. It fills the buttons with choices built from the correct answer.
 */
using UnityEngine;
using System.Collections;

public class KaisetsuButtonBar : MonoBehaviour {
	
	private const float closeTargetY = -9;
	private const float openTargetY = -3.75f;
	
	public KaisetsuButton[] buttons;

	void Start () {
	
	}

	void Update () {
	
	}

	public void SetNumbers(int ans){
		// Buttons index straight into DoraUtil's result, so it must hold at least as many entries
		// as there are buttons.
		int[] buttonNums = DoraUtil.GetButtnNumbers(ans, 3);
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].SetNumber(buttonNums[i]);
		}
	}

	public void OnShow(){
		StartCoroutine ("Show");
	}


	public void OnClose(){
		StartCoroutine ("Close");
	}

	IEnumerator Show(){
		float y = transform.position.y;
		// The bar moves 10 units per second, so from -9 it reaches -3.75 in about 0.53 s and is
		// then set exactly.
		while (y < openTargetY) {
			SetY (y);
			yield return null;
			y += Time.deltaTime * 10f;
		}
		SetY (openTargetY);
	}

	IEnumerator Close(){
		float y = transform.position.y;
		while (y > closeTargetY) {
			SetY (y);
			yield return null;
			y -= Time.deltaTime * 10f;
		}
		SetY (closeTargetY);
	}

	void SetY(float y){
		Vector3 newPos = transform.position;
		newPos.y = y;
		transform.position = newPos;
	}
}
