/*
 * Sets up a subtraction problem where useNum, 10 to 39, is taken from manaNum, which is 1 to 9
 * larger. manaNum is shown as manaNum / 10 coins with SetYen(false) and manaNum % 10 coins with
 * SetYen(true).
 */
using UnityEngine;

public class KaisetsuSub3Manager : KaisetsuManager
{
    public KaisetsuCoin coinPrefab;
    private int manaNum;
    private int useNum;

    public NumberSprite manaNumber;
    public NumberSprite useNumber;

    public override void Awake()
    {
        useNum = Random.Range(10, 40);
        // The answer is 1 to 9; e.g. useNum 25 and manaNum 32 give three SetYen(false) coins, two
        // SetYen(true) coins and answer 7.
        manaNum = Random.Range(useNum + 1, useNum + 10);

        manaNumber.SetNumber(manaNum);
        useNumber.SetNumber(useNum);

        for (int i = 0; i < manaNum / 10; i++) {
            KaisetsuCoin coin = Instantiate(coinPrefab);
            coin.SetYen(false);
            coin.transform.parent = transform;
        }
        for (int i = 0; i < manaNum % 10; i++) {
            KaisetsuCoin coin = Instantiate(coinPrefab);
            coin.SetYen(true);
            coin.transform.parent = transform;
        }

        SetCorrectAnswer(manaNum - useNum);
    }

	public override void Start()
	{
    }

	public override void Update()
	{
	}
}
