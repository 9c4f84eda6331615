/*
 * Shows and hides two cut-in overlays: a fixed one, and an enemy one whose character and text
 * sprites come from per-operator arrays. ShowCutInEmeny picks both sprites by operator and enemy
 * index before activating the overlay. HideCutIn turns both overlays off.
 */
using UnityEngine;

public class CutIn : MonoBehaviour {
	
	public Sprite[] tashizanEnemySprites;
	public Sprite[] hikizanEnemySprites;
	public Sprite[] kakezanEnemySprites;
	public Sprite[] warizanEnemySprites;
	
	public Sprite[] tashizanTextSprites;
	public Sprite[] hikizanTextSprites;
	public Sprite[] kakezanTextSprites;
	public Sprite[] warizanTextSprites;
	
	public GameObject doraemonCutIn;
	public GameObject enemyCutIn;
	public SpriteRenderer enemyCharactorSpriteRenderer;
	public SpriteRenderer enemyTextSpriteRenderer;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// index selects from both arrays of the operator, so each operator's enemy and text arrays
	/// must be at least index+1 long and ordered alike.
	/// </summary>
	public void ShowCutInEmeny(Global.OperatorType operatorType, int index){
		if(operatorType == Global.OperatorType.Tashizan){
			enemyCharactorSpriteRenderer.sprite = tashizanEnemySprites[index];
			enemyTextSpriteRenderer.sprite = tashizanTextSprites[index];
		}else if(operatorType == Global.OperatorType.Hikizan){
			enemyCharactorSpriteRenderer.sprite = hikizanEnemySprites[index];
			enemyTextSpriteRenderer.sprite = hikizanTextSprites[index];
			
		}else if(operatorType == Global.OperatorType.Kakezan){
			enemyCharactorSpriteRenderer.sprite = kakezanEnemySprites[index];
			enemyTextSpriteRenderer.sprite = kakezanTextSprites[index];
		}else if(operatorType == Global.OperatorType.Warizan){
			enemyCharactorSpriteRenderer.sprite = warizanEnemySprites[index];
			enemyTextSpriteRenderer.sprite = warizanTextSprites[index];
		}
		// An operator outside the four leaves the previous sprites in place but still activates
		// the overlay.
		enemyCutIn.SetActive(true);
		
	}
	
	public void ShowCutInDoraemon(){
		doraemonCutIn.SetActive(true);
	}
	
	public void HideCutIn(){
		doraemonCutIn.SetActive(false);
		enemyCutIn.SetActive(false);
	}
	
}
