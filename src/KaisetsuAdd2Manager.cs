/*
 * Builds a two-row bird addition puzzle and places each bird on its row by index. The sum is
 * registered as the correct answer, which also sets the answer buttons.
 */
using UnityEngine;

public class KaisetsuAdd2Manager : KaisetsuManager {

	public KaisetsuBird birdPrefab;

	private int topBirdNum;
	private int bottomBirdNum;

	public NumberSprite topNum;
	public NumberSprite bottomNum;

	public override void Awake () {
		// The int upper bound is excluded, so each row has 5 to 7 birds and the answer ranges from
		// 10 to 14.
		topBirdNum = Random.Range (5, 8);
		bottomBirdNum = Random.Range (5, 8);
		topNum.SetNumber (topBirdNum);
		bottomNum.SetNumber (bottomBirdNum);
		
		for (int i = 0; i < topBirdNum; i++) {
			KaisetsuBird bird = Instantiate (birdPrefab);
			bird.InitPosition (true, i);
			bird.transform.parent = transform;
		}
		
		for (int i = 0; i < bottomBirdNum; i++) {
			KaisetsuBird bird = Instantiate (birdPrefab);
			bird.InitPosition (false, i);
			bird.transform.parent = transform;
		}
		
		SetCorrectAnswer(topBirdNum + bottomBirdNum);
	}
	
	public override void Start () {
		
	}
	
	public override void Update () {
		
	}
}
