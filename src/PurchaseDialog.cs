/*
 * Runs a dialog whose purchase and restore buttons need a hold of over three seconds. OnPressed
 * starts a timer that Update advances each frame, and InSubscription or Restore, called on
 * release, act only past that threshold. ToKaisetsu or ToBattle must run before UseTicket, which
 * spends one ticket and opens the stored destination.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseDialog : MonoBehaviour {
    public Text number;

    private string sceneName;
    private int level;
    private bool isKaisetsu;

    public GameObject p3sec;
    public GameObject r3sec;

    private bool pressed = false;
    private float pressedTime = 0f;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if(pressed) {
            pressedTime += Time.deltaTime;
        }
        if(Input.GetKeyDown(KeyCode.Escape)) {
            Debug.Log(">>>>>> aaa");
            Close();
        }
	}

    public void SetNumber(int n) {
        number.text = n.ToString();
    }

    /// <summary>
    /// Shows either the purchase or the restore hold hint, never both, matching the button pressed.
    /// </summary>
    public void OnPressed(bool isRestore) {
        pressed = true;
        pressedTime = 0f;
        p3sec.SetActive(!isRestore);
        r3sec.SetActive(isRestore);
    }

    void OnReleased() {
        pressed = false;
        p3sec.SetActive(false);
        r3sec.SetActive(false);
    }

    public void InSubscription() {
        // Releasing at three seconds or less only hides the hints and keeps the dialog open.
        if(pressedTime > 3f) {
            var purchase = FindObjectOfType<PurchaseAPI>();
            purchase.Subscription();
            gameObject.SetActive(false);
        }
        OnReleased();
    }

    public void Restore() {
        if(pressedTime > 3f) {
            var purchase = FindObjectOfType<PurchaseAPI>();
            purchase.Restore(true);
            gameObject.SetActive(false);
        }
        OnReleased();
    }

    public void UseTicket() {
        if(Application.internetReachability != NetworkReachability.NotReachable) {
            var webAPI = FindObjectOfType<WebAPI>();
            // Lowers the value in login slot 1 by one, then sends it.
            webAPI.SetLogin(1, webAPI.GetLogin(1) - 1);
            webAPI.SendObject();
            var main = FindObjectOfType<MainMenuManager>();
            if(isKaisetsu) main.ToKaisetsu(sceneName);
            else main.ToBattle(level);
        }
        // The dialog still hides when offline, with no ticket spent.
        gameObject.SetActive(false);
    }

    public void Close() {
        gameObject.SetActive(false);
    }

    public void ToKaisetsu(string sceneName) {
        this.sceneName = sceneName;
        isKaisetsu = true;
    }

    public void ToBattle(int level) {
        this.level = level;
        isKaisetsu = false;
    }


}
