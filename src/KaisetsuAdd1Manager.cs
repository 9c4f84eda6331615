/*
 * Sets up an addition puzzle with two rows of birds and shows each row's count with a
 * NumberSprite. The sum goes to the base class as the correct answer, which also fills the answer
 * buttons.
 */
using UnityEngine;

public class KaisetsuAdd1Manager : KaisetsuManager {


	public KaisetsuBird birdPrefab;

	private int topBirdNum;
	private int bottomBirdNum;

	public NumberSprite topNum;
	public NumberSprite bottomNum;

	public override void Awake () {
		// With int bounds the maximum is excluded, so each row gets 1 to 4 birds and the answer is
		// 2 to 8.
		topBirdNum = Random.Range (1, 5);
		bottomBirdNum = Random.Range (1, 5);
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
