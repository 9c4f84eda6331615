/*
 * Displays one answered problem on the result screen. SetResultAnswer fills in the operands, the
 * player's answer and the operator sprite, and picks a mark sprite; ShowResult later activates the
 * mark.
 */
using UnityEngine;

public class ResultAnswer : MonoBehaviour {
	
	public NumberSprite nsL;
	public NumberSprite nsR;
	
	public SpriteRenderer operatorRenderer;
	
	public NumberSprite nsAnswer;
	public SpriteRenderer resultRenderer;
	public Sprite[] correctSprites;
	public Sprite[] notCorrectSprites;
	
	public Sprite[] operatorSprites;
	
	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetResultAnswer(Global.OperatorType operatorType, int l, int r, int ans, bool isCorrect){
		
		nsL.SetNumber(l);
		nsR.SetNumber(r);
		nsAnswer.SetNumber(ans);
		
		operatorRenderer.sprite = operatorSprites[(int)operatorType];
		
		// Picks a random sprite from the correct or wrong set; both arrays need at least one
		// entry.
		resultRenderer.sprite = isCorrect ? correctSprites[Random.Range(0,correctSprites.Length)] : notCorrectSprites[Random.Range(0, notCorrectSprites.Length)];
		
	}
	
	public void ShowResult(){
		resultRenderer.gameObject.SetActive(true);
	}
}
