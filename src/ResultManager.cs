using UnityEngine;

/// <summary>
/// Fills the result screen with every enemy sprite, scaled so each sprite's top edge reaches 7
/// units.
/// </summary>
public class ResultManager : MonoBehaviour {
	
	public SpriteRenderer[] enemys;
	// Use this for initialization
	void Awake () {
		Sprite[] sprites = FindObjectOfType<BattleEnemyManager>().GetAllEnemySprites();
		for(int i = 0; i < enemys.Length; i++){
			
			// Example: a sprite whose bounds reach y = 3.5 gets doubled. enemys must not outnumber
			// the returned sprites.
			float scaleRate = 7f / sprites[i].bounds.max.y;
			enemys[i].transform.localScale = enemys[i].transform.localScale * scaleRate;
			enemys[i].sprite = sprites[i];
		}
		
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
