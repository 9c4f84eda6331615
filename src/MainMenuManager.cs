/*
 * Runs the main menu scene. It shows one operator's pair of scroll lists (kaisetsu and mondai),
 * checks tickets or subscription on store builds before leaving, and loads other scenes after a
 * screen transition. Action handlers set proc and call emt.Play(); Update polls emt.threshold and
 * loads the target scene once it reaches 1, or moves from Open to Selecting once it reaches 0. The
 * chosen operator and scroll positions go to Global before a scene change, and ReturnScreen reads
 * them back on later visits. Awake must build the arrays before any handler indexes them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

using Area730.Notifications;

public class MainMenuManager : MonoBehaviour {
    /// <summary>
    /// Open waits for the opening transition to clear. Each To* state marks a pending scene load
    /// that Update carries out once the transition covers the screen.
    /// </summary>
    enum Proc {
        Open,
        Selecting,
        ToKaisetsu,
        ToBattle,
        ToBinder,
    }

    EMTransition emt;
    TimeMachine timeMachine;

    public ScrollRect kaisetsuAdd;
    public ScrollRect kaisetsuSub;
    public ScrollRect kaisetsuMul;
    public ScrollRect kaisetsuDiv;

    public ScrollRect mondaiAdd;
    public ScrollRect mondaiSub;
    public ScrollRect mondaiMul;
    public ScrollRect mondaiDiv;

    /// <summary>
    /// Indexed by (int)Global.OperatorType, so the operator values must cast to 0 to 3 in the add,
    /// sub, mul, div order used in Awake.
    /// </summary>
    ScrollRect[] kaisetsu;
    ScrollRect[] mondai;

    public MenuBook book;
    public GameObject info;

    /// <summary>
    /// Starts as Open, the enum's default value, so Update first waits for the opening transition.
    /// </summary>
    Proc proc;

    string toSceneName;
    Global.OperatorType selectOperator;

    public LoginBounus loginBounus;
    public PurchaseDialog noTicketDialog;
    public PurchaseDialog noBinderDialog;
    public PurchaseDialog useTicketDialog;

    int selectBookSeed;

    void Awake()
    {
        // Time.time counts from app start, so for example 12.34 seconds gives seed 1234.
        Random.seed = (int)(Time.time * 100);

        kaisetsu = new ScrollRect[4];
        kaisetsu[0] = kaisetsuAdd;
        kaisetsu[1] = kaisetsuSub;
        kaisetsu[2] = kaisetsuMul;
        kaisetsu[3] = kaisetsuDiv;

        mondai = new ScrollRect[4];
        mondai[0] = mondaiAdd;
        mondai[1] = mondaiSub;
        mondai[2] = mondaiMul;
        mondai[3] = mondaiDiv;

        // On store builds without a subscription, when GetLogin(1) reports zero, a notification
        // with id 1 is scheduled 24 hours ahead. Earlier notifications are cleared first.
        if( Defines.isAppStoreGooglePlayBuild() ) {
		    WebAPI webAPI = Object.FindObjectOfType<WebAPI>();

			AndroidNotifications.clearAll();
			if( Global.GetInstance().Subscription() == false && webAPI.GetLogin( 1 ) == 0 ) {
				// 回復メッセージ
				int notificationId = 1;
				string title = "ドラえもんすうじあそび";
				string msg = "チケットか回復したよ!ドラえもんと一緒にお勉強しよう!";
				System.TimeSpan delay = new System.TimeSpan(24, 0, 0);
				NotificationBuilder nb = new NotificationBuilder(notificationId, title, msg);
				nb.setDelay(delay).setSmallIcon("ic_launcher").setLargeIcon("ic_launcher");
				nb.setNumber(1);
				AndroidNotifications.scheduleNotification(nb.build());
			}
		}
    }

    void Start()
    {
        emt = Object.FindObjectOfType<EMTransition>();
        timeMachine = Object.FindObjectOfType<TimeMachine>();

        Object.FindObjectOfType<SoundManager>().PlayBGMMenu();

        // On later visits, restores the last operator, scroll positions and open month.
        // OnMenuOpened runs after this, so the first-open check still sees the earlier state.
        if (!Global.GetInstance().IsFarstOpen())
        {
            ReturnScreen();
        }

        Global.GetInstance().OnMenuOpened();
    }

    /// <summary>
    /// The operator must be selected first because it activates the matching lists. The two bar
    /// moves only touch ScrollRects that are already active.
    /// </summary>
    void ReturnScreen()
    {
        OnOperatorSelected(Global.GetInstance().GetSelectMenuOperatorType());
        OnMoveMondaiBar(Global.GetInstance().GetSelectMondaiPos());
        OnMoveKaisetsuBar(Global.GetInstance().GetSelectKaisetsuPos());
        if (Global.GetInstance().IsSelectMondai())
        {
            OnOpenKakomonMonthSelected(Global.GetInstance().GetSelectMonth());
        }
    }

    void Update()
    {
        // The light and the login bonus appear only once the transition reaches 0. While the login
        // bonus object is active, OnOperatorSelected ignores input.
        if (proc == Proc.Open && emt.threshold <= 0f)
        {
            proc = Proc.Selecting;
            timeMachine.OnLight();
            loginBounus.gameObject.SetActive(true);
        }

        if (proc == Proc.ToBinder && emt.threshold >= 1f)
        {
            System.GC.Collect();
            SceneManager.LoadScene("Incentive");
        }

        if (proc == Proc.ToKaisetsu && emt.threshold >= 1f)
        {
            System.GC.Collect();
            // Saves the operator, a flag and both scroll positions to Global for ReturnScreen to
            // read. The flag is false here and true on the Battle path.
            Global.GetInstance().OnSelectMenu(selectOperator, false, GetMondaiPos(), GetKaisetsuPos());
            SceneManager.LoadScene(toSceneName);
        }
        if (proc == Proc.ToBattle && emt.threshold >= 1f)
        {
            System.GC.Collect();
            Global.GetInstance().OnSelectMenu(selectOperator, true, GetMondaiPos(), GetKaisetsuPos());
            SceneManager.LoadScene("Battle");
        }

        // Escape asks about quitting only when no purchase dialog, book or Kuku object is showing.
        if (!noTicketDialog.gameObject.activeSelf &&
            !noBinderDialog.gameObject.activeSelf &&
            !useTicketDialog.gameObject.activeSelf &&
            !book.gameObject.activeSelf &&
            Input.GetKeyDown(KeyCode.Escape))
        {
            var showingKuku = FindObjectOfType<Kuku>();
            if (showingKuku == null)
            {
                DialogManager.Instance.SetLabel("はい", "いいえ", "とじる");
                DialogManager.Instance.ShowSelectDialog("アプリを終了しますか?", (bool result) =>
                {
                    Debug.Log("result:" + result.ToString());
                    if (result)
                    {
                        Application.Quit();
                    }
                });
            }
        }
    }

    public void OnOperatorSelected(Global.OperatorType operatorType)
    {
        // FindObjectOfType finds only active objects, so selection is blocked only while a login
        // bonus or exit modal is actually showing.
        var loginBonus = Object.FindObjectOfType<LoginBounus>();
        if (loginBonus != null)
        {
            return;
        }
        var exitModal = Object.FindObjectOfType<ExitModal>();
        if (exitModal != null)
        {
            return;
        }
        // Example: if operatorType casts to 2, only kaisetsu[2] and mondai[2] stay active. If
        // Global's month is 3, only the first three children of mondai[2] are shown.
        for (int i = 0; i < 4; i++)
        {
            kaisetsu[i].gameObject.SetActive(i == (int)operatorType);
            if (i == (int)operatorType)
            {
                mondai[i].gameObject.SetActive(true);
                for (int j = 0; j < mondai[i].content.transform.childCount; j++)
                {
                    mondai[i].content.transform.GetChild(j).gameObject.SetActive(j < Global.GetInstance().month);
                }
            }
            else
            {
                mondai[i].gameObject.SetActive(false);
            }
        }
        selectOperator = operatorType;
        var kukuButton = Object.FindObjectOfType<MenuKukuButton>();
        // The kuku button is enabled only for Kakezan; every other operator clears it.
        kukuButton.SetKuku(selectOperator == Global.OperatorType.Kakezan);
        Global.GetInstance().selectOperator = operatorType;
        // Hides the book and info so the menu goes back to the list view.
        book.gameObject.SetActive(false);
        info.gameObject.SetActive(false);
    }

    public void ShowInfo()
    {
        info.gameObject.SetActive(true);
        for (int i = 0; i < 4; i++)
        {
            kaisetsu[i].gameObject.SetActive(false);
            mondai[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true only on store builds without a subscription when GetLogin(1) is 0. When tickets
    /// remain, it opens useTicketDialog with the count and returns false. Non-store or subscribed
    /// cases return false without a dialog.
    /// </summary>
    bool CannotPay()
    {
        if( Defines.isAppStoreGooglePlayBuild() ) {
            if( Global.GetInstance().Subscription() == false ) {
                var api = Object.FindObjectOfType<WebAPI>();
                if (api.GetLogin(1) > 0)
                {
                    useTicketDialog.gameObject.SetActive(true);
                    useTicketDialog.SetNumber(api.GetLogin(1));
                }
                else
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void OnOpenKaisetsuCommicSelected(string sceneName)
    {
        // On store builds without a subscription, this shows the no-ticket dialog or hands the
        // scene name to useTicketDialog instead of transitioning here. Otherwise it transitions at
        // once.
        if( Defines.isAppStoreGooglePlayBuild() ) {
            if( Global.GetInstance().Subscription() == false ) {
                if (CannotPay())
                {
                    noTicketDialog.gameObject.SetActive(true);
                    return;
                }
				useTicketDialog.ToKaisetsu( sceneName );
			    return;
            }
        }

		ToKaisetsu( sceneName );
    }

	/// <summary>
	/// toSceneName is read by Update when the transition finishes.
	/// </summary>
	public void ToKaisetsu( string sceneName ) {
        toSceneName = sceneName;

        HideUI();
        proc = Proc.ToKaisetsu;
        emt.Play();
        Object.FindObjectOfType<SoundManager>().PlayMenuGoNext();
	}

    public void OnOpenMondaishuSelected(int level)
    {
        // Uses the same ticket gating as the kaisetsu path, but passes the level to
        // useTicketDialog.ToBattle.
        if( Defines.isAppStoreGooglePlayBuild() ) {
            if( Global.GetInstance().Subscription() == false ) {
                if (CannotPay())
                {
                    noTicketDialog.gameObject.SetActive(true);
                    return;
                }
				useTicketDialog.ToBattle( level );
			    return;
            }
        }

		ToBattle( level );
	}

    public void ToBattle(int level) {
        proc = Proc.ToBattle;
        emt.Play();
        // The level is stored in Global, and Update loads the fixed Battle scene.
        Global.GetInstance().selectLevel = level;
        Object.FindObjectOfType<SoundManager>().PlayMenuGoNext();
    }

    public void OnOpenMondaishuCanceled()
    {
        book.gameObject.SetActive(false);
        ShowUI();
    }

    public void OnCloseMondaishu()
    {
        ShowUI();
    }

    /// <summary>
    /// Stores the month, hides the lists and then opens the book after a delay.
    /// </summary>
    public void OnOpenKakomonMonthSelected(int month)
    {
        Global.GetInstance().selectMonth = month;
        selectBookSeed = month;
        HideUI();
        StartCoroutine(WaitForActiveBoolk(month));
        Object.FindObjectOfType<SoundManager>().PlayMenuSelect();
    }

    IEnumerator WaitForActiveBoolk(int month)
    {
        // The book appears 0.25 seconds after the lists hide. OpenMondaishu runs after the book is
        // activated.
        yield return new WaitForSeconds(0.25f);
        book.gameObject.SetActive(true);
        book.OpenMondaishu(month, selectOperator);
    }

    void HideUI()
    {
        foreach (ScrollRect sr in kaisetsu)
        {
            sr.gameObject.SetActive(false);
        }
        foreach (ScrollRect sr in mondai)
        {
            sr.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reshows only the selected operator's lists. Month filtering from OnOperatorSelected is left
    /// as it was.
    /// </summary>
    void ShowUI()
    {
        kaisetsu[(int)selectOperator].gameObject.SetActive(true);
        mondai[(int)selectOperator].gameObject.SetActive(true);
    }

    /// <summary>
    /// Only active lists move, and each position snaps to the nearest stop.
    /// </summary>
    public void OnMoveMondaiBar(float p)
    {
        foreach (ScrollRect sr in mondai)
        {
            if (sr.IsActive())
            {
                sr.verticalNormalizedPosition = BarStopPosition(sr, p);
            }
        }
    }

    float GetMondaiPos()
    {
        return mondai[(int)selectOperator].verticalNormalizedPosition;
    }

    public void OnMoveKaisetsuBar(float p)
    {
        foreach (ScrollRect sr in kaisetsu)
        {
            if (sr.IsActive())
            {
                sr.verticalNormalizedPosition = BarStopPosition(sr, p);
            }
        }
    }

    public float GetKaisetsuPos()
    {
        return kaisetsu[(int)selectOperator].verticalNormalizedPosition;
    }

    /// <summary>
    /// Snaps p to one of childCount evenly spaced stops from 0 to 1. Example: with 5 children, d is
    /// 0.25 and the stops are 0, 0.25, 0.5, 0.75 and 1; p 0.6 falls within 0.375 to 0.625 and
    /// returns 0.5. A p exactly on a midpoint, or beyond the last stop's range, fails the strict
    /// tests and returns 0. With one child, d is infinite and any finite p returns 0; with none,
    /// the loop is skipped.
    /// </summary>
    float BarStopPosition(ScrollRect sr, float p)
    {
        int childCount = sr.GetComponentInChildren<VerticalLayoutGroup>().transform.childCount;
        float d = 1f / (childCount - 1);
        float pos = 0f;
        for (int i = 0; i < childCount; i++)
        {
            if (pos - d / 2f < p && pos + d / 2f > p)
            {
                return pos;
            }
            pos += d;
        }
        return 0f;
    }

    public void OnGoBinder()
    {
        // Only acts in Selecting, so taps during the opening or after a transition starts are
        // ignored.
        if (proc != Proc.Selecting)
        {
            return;
        }

		if( Defines.isAppStoreGooglePlayBuild() ) {
            if( !Global.GetInstance().Subscription() ) {
			    var api = Object.FindObjectOfType<WebAPI>();
			    // Without a subscription, a zero from GetLogin(2) shows noBinderDialog instead of
			    // leaving.
			    if (api.GetLogin(2) == 0)
			    {
				    noBinderDialog.gameObject.SetActive(true);
				    return;
			    }
            }
		}

		proc = Proc.ToBinder;
        emt.Play();
        Object.FindObjectOfType<SoundManager>().PlayMenuGoNext();
    }
}
