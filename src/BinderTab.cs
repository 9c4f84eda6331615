/*
 * A binder tab button that shows its On sprite while pressed. On release it returns to Off and
 * sends OnSelectTab with its index to the objects above it.
 */
using UnityEngine;

public class BinderTab : TouchObject {
	
	enum TabState {
		Off,
		On
	}
	
	public int index;
	/// <summary>
	/// Indexed by TabState: slot 0 is Off and slot 1 is On.
	/// </summary>
	public Sprite[] tabSprites;

	TabState tabState;

	// Use this for initialization
	public override void Start () {
	}
	
	// Update is called once per frame
	public override void Update () {
	}
	
	public override void OnTouchDown ()
	{
		OnMouseDown ();
	}

	public override void OnTouchDrag (Vector2 tapPoint)
	{
	}

	public override void OnTouchUp ()
	{
		OnMouseUp ();
	}

	void OnMouseDown()
	{
		ChangeTabState (TabState.On);
	}

	void OnMouseUp()
	{
		ChangeTabState (TabState.Off);
		SendMessageUpwards ("OnSelectTab", index);
	}

	private void ChangeTabState(TabState tabState)
	{
		this.tabState = tabState;
		GetComponent<SpriteRenderer> ().sprite = tabSprites [(int)tabState];
	}

	public void OnSetNewSprites()
	{
		ChangeTabState (TabState.Off);
	}

	public void SetTabSprite(Sprite onSprite, Sprite offSprite)
	{
		tabSprites [(int)TabState.On] = onSprite;
		tabSprites [(int)TabState.Off] = offSprite;
		ChangeTabState (TabState.Off);
	}

    /// <summary>
    /// Replacing a slot destroys the old sprite and its texture first. The shown sprite is reset to
    /// Off only when the On slot changes.
    /// </summary>
    public void SetTab(Sprite tab, int index)
    {
		if (tabSprites[index] != null && tabSprites[index].texture != null) {
			Destroy (tabSprites[index].texture);
		}

		if (tabSprites[index] != null) {
			
			Destroy (tabSprites[index]);
		}

        tabSprites[index] = tab;
        if (index == (int)TabState.On)
        {
            ChangeTabState(TabState.Off);
        }
    }
}
