/*
 * Sets up a multiplication problem with 1 to 9 trays of 4 to 6 cookies. It fills the number and
 * phrase sprites, shows the product in komaF_1 and sets the button to the cookies-per-tray dan. It
 * spawns one tray per count by index, stores the product as the answer and hides the object until
 * something activates it.
 */
using UnityEngine;

public class KaisetsuMul2Manager : KaisetsuManager
{
    public KaisetsuCookietray cookietrayPrefab;
    private int trayNum;
    private int cookieNum;

    public NumberSprite koma3_1;
    public NumberSprite koma3_2;
    public NumberSprite komaF_1;
    public NumberSprite cookieNumber;
    public NumberSprite trayNumber;

    public KakezanWord word1;
    public KakezanWord word2;

    public KaisetsuKukuButton kukuButton;

    public override void Awake()
    {
        trayNum = Random.Range(1, 10);
        // Gives 4 to 6 because the upper bound is excluded; e.g. 5 cookies on 7 trays gives 35 for
        // komaF_1 and the answer.
        cookieNum = Random.Range(4, 7);

        koma3_1.SetNumber(cookieNum);
        koma3_2.SetNumber(trayNum);
        komaF_1.SetNumber(trayNum * cookieNum);
        cookieNumber.SetNumber(cookieNum);
        trayNumber.SetNumber(trayNum);
        // With that example, KakezanWord picks index (5 - 1) * 9 + (7 - 1) = 42.
        word1.SetNumber(cookieNum, trayNum);
        word2.SetNumber(cookieNum, trayNum);

        kukuButton.SetDan(cookieNum);

        for (int i = 0; i < trayNum; i++) {
            KaisetsuCookietray tray = Instantiate(cookietrayPrefab);
            tray.SetTraySprite(cookieNum);
            tray.SetPosition(i);
            tray.transform.parent = transform;
        }

        SetCorrectAnswer(trayNum * cookieNum);

        gameObject.SetActive(false);
    }

	public override void Start()
	{
	}

	public override void Update()
	{
	}
}
