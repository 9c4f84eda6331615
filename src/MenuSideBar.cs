/*
 * Side bar that, when pressed, plays its animation, sends OnGoBinder upwards and plays a gear
 * sound, unless something blocks it.
 */
using UnityEngine;

public class MenuSideBar : TouchObject {

	// Use this for initialization
	public override void Start () {

	}
	
	// Update is called once per frame
	public override void Update () {

	}

    public override void OnTouchDown()
    {
        OnMouseDown();
    }

    /// <summary>
    /// Blocks presses while an ExitModal exists or any PurchaseDialog is active. OnMouseDown also
    /// checks for a Kuku object.
    /// </summary>
    bool Enable()
    {
        var exitModal = Object.FindObjectOfType<ExitModal>();
        if (exitModal != null)
        {
            return false;
        }
        PurchaseDialog[] dialogs = Object.FindObjectsOfType<PurchaseDialog>();
        foreach (PurchaseDialog d in dialogs)
        {
            if (d.gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }

	void OnMouseDown() {

        if (!Enable())
        {
            return;
        }

        if (IsShowingKuku())
        {
            return;
        }
        // The animation and sound run even when OnGoBinder returns early.
        GetComponent<Animator>().Play("onsidebar");
        SendMessageUpwards("OnGoBinder");

        Object.FindObjectOfType<SoundManager>().PlayMenuGearshift();
    }

    bool IsShowingKuku()
    {
        Kuku k = Object.FindObjectOfType<Kuku>();
        return k != null;
    }
}
