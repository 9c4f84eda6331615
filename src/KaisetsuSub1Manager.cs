/*
 * Sets up a subtraction problem: 3 to 9 dorayaki, of which 1 to allNum - 1 remain, so the answer
 * allNum - remainingNum is at least 1. It fills the number sprites, spawns one dorayaki per item
 * by index, then hides itself.
 */
using UnityEngine;

public class KaisetsuSub1Manager : KaisetsuManager
{
    public KaisetsuDorayaki dorayakiPrefab;
    private int allNum;
    private int remainingNum;

    public NumberSprite koma2_1;
    public NumberSprite koma2_2;
    public NumberSprite koma2_3;
    public NumberSprite allNumber;
    public NumberSprite remainingNumber;

    public override void Awake()
    {
        allNum = Random.Range(3, 10);
        // The upper bound is excluded, e.g. allNum 5 gives remainingNum 1 to 4; with 3 remaining
        // the answer is 2.
        remainingNum = Random.Range(1, allNum);

        koma2_1.SetNumber(allNum);
        koma2_2.SetNumber(remainingNum);
        koma2_3.SetNumber(remainingNum);
        allNumber.SetNumber(allNum);
        remainingNumber.SetNumber(remainingNum);

        for (int i = 0; i < allNum; i++) {
            KaisetsuDorayaki dorayaki = Instantiate(dorayakiPrefab);
            dorayaki.SetPosition(i);
            dorayaki.transform.parent = transform;
        }

        SetCorrectAnswer(allNum - remainingNum);

        gameObject.SetActive(false);
    }

	public override void Start()
	{
	}

	public override void Update()
	{
	}
}
