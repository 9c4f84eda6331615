/*
 * Sets up a division problem with 4 to 9 people and a cookie total that is a multiple of that
 * count. It shows only the first hitoNum person renderers and sets the exact share as the answer.
 */
using UnityEngine;

public class KaisetsuDiv3Manager : KaisetsuManager
{
    private int hitoNum;
    private int cookieNum;

    public NumberSprite cookieNumber;
    public NumberSprite hitoNumber;
    public SpriteRenderer[] hitoRenderers;

    public override void Awake()
    {
        hitoNum = Random.Range(4, 10);
        // For example, hitoNum 6 with multiplier 7 gives 42 cookies and answer 7; the largest
        // total is 9 × 9 = 81.
        cookieNum = hitoNum * Random.Range(1, 10);

        cookieNumber.SetNumber(cookieNum);
        hitoNumber.SetNumber(hitoNum);
        for (int i = 0; i < hitoRenderers.Length; i++) {
            hitoRenderers[i].gameObject.SetActive(i < hitoNum);
        }

        SetCorrectAnswer(cookieNum / hitoNum);
    }

	public override void Start()
	{
	}

	public override void Update()
	{
	}
}
