/*
 * Sets up a division problem with three people and 3, 6 or 9 sandwiches. It fills every number
 * sprite, including the check that hitoNum times the share equals the total, and spawns one
 * sandwich per item under this object. It stores the share as the answer, then deactivates itself,
 * so it stays hidden until something activates it.
 */
using UnityEngine;

public class KaisetsuDiv2Manager : KaisetsuManager
{
    public KaisetsuSandwich sandwichPrefab;
    private int hitoNum;
    private int sandwichNum;

    public NumberSprite koma3;
    public NumberSprite sandwichNumber;
    public NumberSprite hitoNumber;
    public NumberSprite kakeLeftNumber;
    public NumberSprite kakeRightNumber;
    public NumberSprite kakeAns;

    public override void Awake()
    {
        hitoNum = 3;
        // The multiplier is 1 to 3 because the integer upper bound is excluded. This keeps
        // sandwichNum a multiple of hitoNum, so the share shown and stored is exact.
        sandwichNum = hitoNum * Random.Range(1, 4);

        koma3.SetNumber(sandwichNum);
        sandwichNumber.SetNumber(sandwichNum);
        hitoNumber.SetNumber(hitoNum);
        kakeLeftNumber.SetNumber(hitoNum);
        kakeRightNumber.SetNumber(sandwichNum / hitoNum);
        kakeAns.SetNumber(sandwichNum);

        for (int i = 0; i < sandwichNum; i++) {
            KaisetsuSandwich sandwich = Instantiate(sandwichPrefab);
            sandwich.SetRandomPosition();
            sandwich.transform.parent = transform;
        }

        SetCorrectAnswer(sandwichNum / hitoNum);

        gameObject.SetActive(false);
    }

	public override void Start()
	{
	}

	public override void Update()
	{
	}
}
