/*
 * Button that opens the Kuku panel. It is active only after SetKuku(true), which MainMenuManager
 * calls when Kakezan is selected. A press shows the On sprite. A release restores the Off sprite,
 * hides the two Kakezan menu objects and calls kuku.OnOpen; OnCloseKuku shows them again.
 */
using UnityEngine;

public class MenuKukuButton : TouchObject {

    enum KukuButtonState
    {
        On,
        Off,
    }

    public Kuku kuku;
    public GameObject menuKakezanBattle;
    public GameObject menuKakezanKaisetsu;

    bool isKuku;

    public Sprite[] kukuButton;
    public Sprite none;

	// Use this for initialization
	public override void Start () {

	}
	
	// Update is called once per frame
    public override void Update()
    {

	}

    public override void OnTouchDown()
    {
        OnMouseDown();
    }

    public override void OnTouchDrag( Vector2 tapPoint )
    {
    }

    public override void OnTouchUp()
    {
        OnMouseUp();
    }

    void OnMouseDown()
    {
        // Ignored while kuku is already active and enabled, so an open panel is not reopened.
        if (isKuku && !kuku.isActiveAndEnabled)
        {
            GetComponent<SpriteRenderer>().sprite = kukuButton[(int)KukuButtonState.On];
            Object.FindObjectOfType<SoundManager>().PlayMenuButtonPush();
        }
    }

    void OnMouseDrag()
    {
    }

    void OnMouseUp()
    {
        if (isKuku && !kuku.isActiveAndEnabled)
        {
            GetComponent<SpriteRenderer>().sprite = kukuButton[(int)KukuButtonState.Off];
            menuKakezanBattle.SetActive(false);
            menuKakezanKaisetsu.SetActive(false);
            kuku.OnOpen();
        }
    }

    public void OnCloseKuku()
    {
        menuKakezanBattle.SetActive(true);
        menuKakezanKaisetsu.SetActive(true);
    }

    /// <summary>
    /// kukuButton is indexed by the enum: On is 0 and Off is 1. The sprite none blanks the button
    /// for other operators.
    /// </summary>
    public void SetKuku(bool isKuku)
    {
        this.isKuku = isKuku;
        if (isKuku)
        {
            GetComponent<SpriteRenderer>().sprite = kukuButton[(int)KukuButtonState.Off];
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = none;
        }
    }
}
