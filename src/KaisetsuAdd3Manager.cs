/*
 * Builds a coin addition puzzle. Two random amounts are shown as numbers, and each is laid out as
 * tens coins plus ones coins at random positions. Their sum is then registered as the correct
 * answer.
 */
using UnityEngine;

public class KaisetsuAdd3Manager : KaisetsuManager {

	public KaisetsuCoin coinPrefab;
	private int nobitaNum;
	private int doraNum;
	public NumberSprite nobitaNumber;
	public NumberSprite doraNumber;

	public override void Awake () {
		// Each amount is 10 to 39 because the int maximum is excluded, so the answer is 20 to 78.
		nobitaNum = Random.Range (10, 40);
		doraNum = Random.Range (10, 40);
		nobitaNumber.SetNumber (nobitaNum);
		doraNumber.SetNumber (doraNum);

		// Example: 27 yields 27 / 10 = 2 ten coins, and the next loop adds 27 % 10 = 7 one coins.
		for (int i = 0; i < nobitaNum / 10; i++) {
			KaisetsuCoin coin = Instantiate(coinPrefab);
			coin.SetYen(false);
			coin.transform.parent = transform;
		}

		for (int i = 0; i < nobitaNum % 10; i++) {
			KaisetsuCoin coin = Instantiate(coinPrefab);
			coin.SetYen(true);
			coin.transform.parent = transform;
		}

		for (int i = 0; i < doraNum / 10; i++) {
			KaisetsuCoin coin = Instantiate(coinPrefab);
			coin.SetYen(false);
			coin.transform.parent = transform;
		}
		
		for (int i = 0; i < doraNum % 10; i++) {
			KaisetsuCoin coin = Instantiate(coinPrefab);
			coin.SetYen(true);
			coin.transform.parent = transform;
		}

		SetCorrectAnswer(nobitaNum + doraNum);
	}

	public override void Start () {
	}
	
	public override void Update () {
	}


}
