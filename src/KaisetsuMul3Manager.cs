/*
 * Sets up a multiplication problem with 1 to 9 targets worth 7 to 9 points each. It shows the
 * total and the point value, selects the matching phrase and button dan, and spawns one target per
 * count positioned by index. It stores the product as the answer and, unlike the Mul1 and Mul2
 * setups, stays active after Awake.
 */
using UnityEngine;

public class KaisetsuMul3Manager : KaisetsuManager
{
    public KaisetsuTargetItem targetPrefab;
    private int targetNum;
    private int pointNum;

    public NumberSprite komaf1;
    public KakezanWord word;
    public NumberSprite pointNumber;
    public KaisetsuKukuButton kukuButton;

    public override void Awake()
    {
        targetNum = Random.Range(1, 10);
        // Stays within 7 to 9 because KaisetsuTargetItem indexes its sprites with pointNum - 7.
        pointNum = Random.Range(7, 10);

        komaf1.SetNumber(targetNum * pointNum);
        // The dan (the point value) is the left operand, as on the table button.
        word.SetNumber(pointNum, targetNum);
        pointNumber.SetNumber(pointNum);

        kukuButton.SetDan(pointNum);
        
        for (int i = 0; i < targetNum; i++) {
            KaisetsuTargetItem target = Instantiate(targetPrefab);
            target.SetTargetSprite(pointNum);
            target.SetPosition(i);
            target.transform.parent = transform;
        }

        SetCorrectAnswer(targetNum * pointNum);
    }
	
	public override void Start()
	{
	}

	public override void Update()
	{
	}
}
