/*
 * Shows a number with sprites: one renderer for a single digit, or a tens and units pair for two
 * digits.
 */
using UnityEngine;

public class NumberSprite : MonoBehaviour {

	public SpriteRenderer n1;
	public SpriteRenderer n2_1;
	public SpriteRenderer n2_10;

	public Sprite[] numberSprites;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetNumber(int number){
		n1.gameObject.SetActive (true);
		n2_1.gameObject.SetActive (true);
		n2_10.gameObject.SetActive (true);

		// numberSprites is indexed by digit value, e.g. 47 puts entry 7 in n2_1 and entry 4 in
		// n2_10 and hides n1.
		if (number >= 10) {
			n2_1.sprite = numberSprites [number % 10];
			n2_10.sprite = numberSprites [number / 10];
			n1.gameObject.SetActive(false);
		} else {
			n1.sprite = numberSprites [number];
			n2_1.gameObject.SetActive(false);
			n2_10.gameObject.SetActive(false);
		}
	}
}
