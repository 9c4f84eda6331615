/*
 * Sets up a division problem with two people and an onigiri total of 2, 4 or 6. It spawns one
 * onigiri per item under this object and stores the per-person share as the correct answer.
 */
using UnityEngine;

public class KaisetsuDiv1Manager : KaisetsuManager
{
    public KaisetsuOnigiri onigiriPrefab;
    private int hitoNum;
    private int onigiriNum;

    public NumberSprite onigiriNumber;

    public override void Awake()
    {
        hitoNum = 2;
        // The integer Random.Range excludes its upper bound, so the multiplier is 1 to 3 and the
        // division below is always exact.
        onigiriNum = hitoNum * Random.Range(1, 4);

        onigiriNumber.SetNumber(onigiriNum);
        for (int i = 0; i < onigiriNum; i++) {
            KaisetsuOnigiri onigiri = Instantiate(onigiriPrefab);
            onigiri.SetRandomPosition();
            onigiri.transform.parent = transform;
        }

        SetCorrectAnswer(onigiriNum / hitoNum);
    }

	public override void Start()
	{
	}

	public override void Update()
	{
	}
}
