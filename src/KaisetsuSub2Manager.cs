/*
 * Sets up a subtraction problem in which 5 to 7 are eaten from a total of eatNum to 2 * eatNum -
 * 1. It fills the number sprites, spawns one dorayaki per item, stores what is left as the answer
 * and hides itself.
 */
using UnityEngine;

public class KaisetsuSub2Manager : KaisetsuManager
{
    public KaisetsuDorayaki dorayakiPrefab;
    private int allNum;
    private int eatNum;

    public NumberSprite koma3_1;
    public NumberSprite koma3_2;
    public NumberSprite allNumber;
    public NumberSprite eatNumber;

    public override void Awake()
    {
        eatNum = Random.Range(5, 8);
        // The lower bound is inclusive, so the answer can be 0; e.g. eatNum 6 gives allNum 6 to 11
        // and an answer of 0 to 5.
        allNum = Random.Range(eatNum, eatNum * 2);
        
        koma3_1.SetNumber(allNum);
        koma3_2.SetNumber(eatNum);
        allNumber.SetNumber(allNum);
        eatNumber.SetNumber(eatNum);

        for (int i = 0; i < allNum; i++) {
            KaisetsuDorayaki dorayaki = Instantiate(dorayakiPrefab);
            dorayaki.SetPosition(i);
            dorayaki.transform.parent = transform;
        }

        SetCorrectAnswer(allNum - eatNum);

        gameObject.SetActive(false);
    }

	public override void Start()
	{
	}

	public override void Update()
	{
	}
}
