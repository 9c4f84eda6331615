/*
 * Menu button that reacts to touch or mouse presses according to its ButtonType. An Operator
 * button sinks while held via SelectButton, then marks itself selected among all Operator buttons
 * and sends OnOperatorSelected upwards. Releasing starts ReleaseButton to raise it again. Other
 * types send a named message upwards on release, some carrying their index or level. Presses are
 * ignored while an ExitModal or Kuku object is found.
 */
using UnityEngine;
using System.Collections;

public class MenuButton : TouchObject
{
    public enum ButtonType
    {
        Operator,
        Kaisetsu,
        Mondaishu,
        Kakomon,
        OpenKaisetsuComic,
        OpenMondaishu,
        OpenKakomonMonth,
    }
    public ButtonType buttonType;

    public Global.OperatorType operatorType;
    public Sprite buttonSprite;
    public Sprite selectedSprite;

    public int kaisetsuIndex;
    public int mondaishuLevel;

    bool isSelected;

    // Use this for initialization
    public override void Start()
    {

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

    /// <summary>
    /// FindObjectOfType sees only active objects, so this is false only while an exit modal is
    /// showing.
    /// </summary>
    bool Enable()
    {
        var exitModal = Object.FindObjectOfType<ExitModal>();
        if (exitModal != null)
        {
            return false;
        }
        return true;
    }

    void OnMouseDown()
    {
        if (!Enable())
        {
            return;
        }

        if (IsShowingKuku())
        {
            return;
        }
        if (buttonType == ButtonType.Operator)
        {
            StartCoroutine("SelectButton");
        }

        // The push sound plays on every accepted press, whatever the type.
        Object.FindObjectOfType<SoundManager>().PlayMenuButtonPush();
    }

    void OnMouseUp()
    {
        if (!Enable())
        {
            return;
        }

        if (IsShowingKuku())
        {
            return;
        }
        if (buttonType == ButtonType.Operator)
        {
            // Releasing before the sink reaches its end stops SelectButton, so that operator is
            // never selected.
            StopCoroutine("SelectButton");
            StartCoroutine("ReleaseButton");
        }
        else if (buttonType == ButtonType.Kaisetsu)
        {
            SendMessageUpwards("OnKaisetsuSelected");
        }
        else if (buttonType == ButtonType.Mondaishu)
        {
            SendMessageUpwards("OnMondaishuSelected");
        }
        else if (buttonType == ButtonType.Kakomon)
        {
            SendMessageUpwards("OnKakomonSelected");
        }
		else if( buttonType == ButtonType.OpenKaisetsuComic ) {
			SendMessageUpwards( "OnOpenKaisetsuCommicSelected", kaisetsuIndex );
		}
		else if( buttonType == ButtonType.OpenMondaishu ) {
			SendMessageUpwards( "OnOpenMondaishuSelected", mondaishuLevel );
		}
    }

    /// <summary>
    /// Moves down at 5 units per second and clamps at y -3.6; from -3.3 this takes about 0.06
    /// seconds. Only then is the selection applied to every Operator button.
    /// </summary>
    IEnumerator SelectButton()
    {
        float toY = -3.6f;
        Vector3 pos = transform.position;
        while (pos.y > toY)
        {
            pos.y -= Time.deltaTime * 5;
            if (pos.y < toY)
            {
                pos.y = toY;
            }
            transform.position = pos;
            yield return null;
        }
        MenuButton[] btns = FindObjectsOfType<MenuButton>();
        foreach (MenuButton btn in btns)
        {
            if (btn.buttonType == ButtonType.Operator)
            {
                btn.ChangeOperator(btn.operatorType == operatorType);
            }
        }
        SendMessageUpwards("OnOperatorSelected", operatorType);
    }

    IEnumerator ReleaseButton()
    {
        // Rises at 1 unit per second to -3.45 if selected, or -3.3 if not, so the selected button
        // stays lower. Nothing moves if it is already at or above the target.
        float toY = isSelected ? -3.45f : -3.3f;
        Vector3 pos = transform.position;
        while (pos.y < toY)
        {
            pos.y += Time.deltaTime;
            if (pos.y > toY)
            {
                pos.y = toY;
            }
            transform.position = pos;
            yield return null;
        }
    }

    public void ChangeOperator(bool b)
    {
        isSelected = b;
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.sprite = b ? selectedSprite : buttonSprite;
        // A deselected button is also lifted back to its resting height.
        if (!b)
        {
            StartCoroutine("ReleaseButton");
        }
    }

    bool IsShowingKuku()
    {
        Kuku k = Object.FindObjectOfType<Kuku>();
        return k != null;
    }
}
