/*
 * A button that shows its On sprite while held and plays a sound when pressed. On release it opens
 * Kuku on the single dan set by SetDan, with the arrows hidden.
 */
using UnityEngine;

public class KaisetsuKukuButton : TouchObject
{
    public enum ButtonState
    {
        On = 0,
        Off,
    }

    public Kuku kuku;
    public Sprite[] kukuButtonSprites;
    private Kuku.Dan dan;

    private ButtonState buttonState = ButtonState.Off;

	public override void Start()
	{
	}

	public override void Update()
	{
	}

    public override void OnTouchDown()
    {
        OnMouseDown();
    }

    public override void OnTouchDrag(Vector2 tapPoint)
    {
    }

    public override void OnTouchUp()
    {
        OnMouseUp();
    }

    void OnMouseDown()
    {
        buttonState = ButtonState.On;
        UpdateButton();

        FindObjectOfType<SoundManager>().PlayKaisetsuPushButton();
    }

    void OnMouseUp()
    {
        buttonState = ButtonState.Off;
        UpdateButton();

        // Release opens Kuku even without a preceding press on this button; passing true hides
        // Kuku's arrows.
        kuku.OnOpen(dan, true);
    }

    void UpdateButton()
    {
        // kukuButtonSprites is indexed by state value, On 0 and Off 1, so it needs at least two
        // entries.
        GetComponent<SpriteRenderer>().sprite = kukuButtonSprites[(int)buttonState];
    }

    public void SetDan(int dan)
    {
        // Dan starts at 0, so 1 maps to Dan1 and 9 to Dan9. A value outside 1..9 gives an
        // undefined Dan, which Kuku then uses as a sprite index.
        this.dan = (Kuku.Dan)(dan - 1);
    }
}
