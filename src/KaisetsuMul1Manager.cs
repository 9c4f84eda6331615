/*
 * Sets up a multiplication problem with 1 to 9 boxes of 1 to 3 cakes each. It writes both factors
 * into every number and phrase sprite and points the button at the cakes-per-box dan. It spawns
 * one cakebox per box, laid out by index, and stores the product as the answer. It then
 * deactivates itself until activated elsewhere.
 */
using UnityEngine;

public class KaisetsuMul1Manager : KaisetsuManager
{
    public KaisetsuCakebox cakeboxPrefab;
    private int boxNum;
    private int cakeNum;

    public NumberSprite koma2_1;
    public NumberSprite koma2_2;
    public NumberSprite cakeNumber1;
    public NumberSprite boxNumber1;
    public NumberSprite cakeNumber2;
    public NumberSprite boxNumber2;

    public KakezanWord word1;
    public KakezanWord word2;

    public KaisetsuKukuButton kukuButton;

    public override void Awake()
    {
        boxNum = Random.Range(1, 10);
        // Gives 1 to 3 because the integer upper bound is excluded; the same value also picks the
        // cakebox sprite and the dan.
        cakeNum = Random.Range(1, 4);

        koma2_1.SetNumber(cakeNum);
        koma2_2.SetNumber(boxNum);
        boxNumber1.SetNumber(boxNum);
        boxNumber2.SetNumber(boxNum);
        cakeNumber1.SetNumber(cakeNum);
        cakeNumber2.SetNumber(cakeNum);
        // The per-box count is the left operand, matching the dan given to the button.
        word1.SetNumber(cakeNum, boxNum);
        word2.SetNumber(cakeNum, boxNum);

        kukuButton.SetDan(cakeNum);

        for (int i = 0; i < boxNum; i++) {
            KaisetsuCakebox cakebox = Instantiate(cakeboxPrefab);
            cakebox.SetCakeboxSprite(cakeNum);
            cakebox.SetPosition(i);
            cakebox.transform.parent = transform;
        }

        SetCorrectAnswer(boxNum * cakeNum);

        gameObject.SetActive(false);
    }

	public override void Start()
	{
	}

	public override void Update()
	{
	}
}
