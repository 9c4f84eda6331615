/*
 * A nine-page viewer. OnOpen sets the page and shows the object, hiding the arrows in single-dan
 * mode. OnLeft and OnRight step through the pages and wrap at either end. OnClose, also reached
 * with Escape, hides the viewer and sends OnCloseKuku upward.
 */
using UnityEngine;

public class Kuku : MonoBehaviour
{
    public enum Dan
    {
        Dan1 = 0,
        Dan2,
        Dan3,
        Dan4,
        Dan5,
        Dan6,
        Dan7,
        Dan8,
        Dan9,
    }

    public Sprite[] danSprites;
    private Dan dan;

    public GameObject leftButton;
    public GameObject rightButton;

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Update runs only while the object is active, so Escape closes the viewer only when
            // it is open.
            OnClose();
        }
    }

    /// <summary>
    /// Full browsing from the first dan, with the arrows shown.
    /// </summary>
    public void OnOpen()
    {
        OnOpen(Dan.Dan1, false);
    }

    public void OnOpen(Dan dan, bool isOnly)
    {
        this.dan = dan;
        // Single-dan mode hides the arrows; full browsing shows them.
        leftButton.SetActive(!isOnly);
        rightButton.SetActive(!isOnly);
        UpdatePage();
        gameObject.SetActive(true);
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
        SendMessageUpwards("OnCloseKuku");
    }

    public void OnLeft()
    {
        // Stepping back from Dan1 wraps to Dan9; otherwise it moves one page down.
        if ((int)dan - 1 < (int)Dan.Dan1) {
            dan = Dan.Dan9;
        }
        else {
            dan = (Dan)((int)dan - 1);
        }
        UpdatePage();
    }

    public void OnRight()
    {
        // Stepping forward from Dan9 wraps to Dan1.
        if ((int)dan + 1 > (int)Dan.Dan9) {
            dan = Dan.Dan1;
        }
        else {
            dan = (Dan)((int)dan + 1);
        }
        UpdatePage();
    }

    void UpdatePage()
    {
        // danSprites needs one sprite per dan, in enum order, since the enum value is the index.
        GetComponent<SpriteRenderer>().sprite = danSprites[(int)dan];
    }
}
