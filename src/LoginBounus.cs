/*
 * Handles a login stamp card. Awake takes dates from WebAPI, derives a month number counted from
 * the start date and stores it in Global. Store builds only update login slots 1 and 2, save the
 * date and destroy the card. Other builds destroy it when the last and current dates are under a
 * day apart; otherwise Start shows the stamps already earned for that month. SetNextStamp adds a
 * stamp, may start a card reward that loads the Gacha scene, saves the count and date, and allows
 * closing by tap after 0.6 seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LoginBounus : TouchObject
{
    int count;
    bool canClose;
    public SpriteRenderer[] stamps;

    public override void Awake()
    {
        var webAPI = FindObjectOfType<WebAPI>();
        var lastDate = webAPI.GetLastDate();
        var currentDate = webAPI.GetCurrentDate();
        // The start date's own month counts as 1, and the result is capped at 12.
        var month = GetTargetMonth(webAPI.GetStartDate(), currentDate);
        Global.GetInstance().SetMonth(month);

        if (Defines.isAppStoreGooglePlayBuild()) {
            if (webAPI.GetLogin(1) == 0) {
                // Slot 1 becomes 1 and slot 2 is reset to 0 only when slot 1 is still 0 and at
                // least one whole day has passed since lastDate.
                var dayDiff = (currentDate - lastDate).Days;
                if (dayDiff > 0) {
                    webAPI.SetLogin(1, 1);
                    webAPI.SetLogin(2, 0);
                }
            }
            webAPI.SetLastDate(webAPI.GetCurrentDate());
            webAPI.SendObject();
            Destroy(gameObject);
            return;
        }

        Logger.Log(">>>>>>> lastDate " + lastDate);
        Logger.Log(">>>>>>> currentDate " + currentDate);
        Logger.Log(">>>>>>> LoginBounus " + (lastDate - currentDate).Days);
        Logger.Log(">>>>>>> month " + month);

        // TimeSpan.Days truncates toward zero, so any gap shorter than 24 hours in either
        // direction gives 0 and the card is removed.
        if ((lastDate - currentDate).Days == 0) {
            Destroy(gameObject);
        }
        else {
        }
    }

    private int GetTargetMonth(DateTime startDate, DateTime lastDate)
    {
        int startMonths = (startDate.Year * 12) + startDate.Month;
        int lastMonths = (lastDate.Year * 12) + lastDate.Month;

        // For example, a start in month 11 of year y and a current date in month 2 of year y + 1
        // give (y + 1) * 12 + 2 - (y * 12 + 11) + 1 = 4.
        int month = lastMonths - startMonths + 1;
        Logger.Log("startMonths : " + startMonths + " lastMonths : " + lastMonths + "month : " + month);

        if (month > 12) {
            month = 12;
        }

        return month;
    }

    public override void Start()
    {
        var webAPI = FindObjectOfType<WebAPI>();
        count = webAPI.GetLogin(Global.GetInstance().GetMonth());
        // A full card, with count at least stamps.Length, saves the date and removes itself
        // without being shown.
        if (count >= stamps.Length) {
            webAPI.SetLastDate(webAPI.GetCurrentDate());
            webAPI.SendObject();
            Destroy(gameObject);
            return;
        }
        for (int i = 0; i < stamps.Length; i++) {
            // Stamp i is shown when i is below count, e.g. count 3 shows the first three.
            stamps[i].gameObject.SetActive(count > i);
        }
        var manager = FindObjectOfType<MainMenuManager>();
        manager.ShowInfo();
    }

    public override void Update()
    {
    }

    public override void OnTouchDown()
    {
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
    }

    void OnMouseUp()
    {
        Logger.Log("OnMouseUp");
        if (canClose) {
            GetComponent<Animator>().Play("stamp_close");
        }
    }

    public void SetNextStamp()
    {
        Logger.Log("SetNextStamp count : " + count);
        var webAPI = FindObjectOfType<WebAPI>();
        count++;
        // count rises first, so stamps[count - 1] is the newly earned stamp. Because Start only
        // continues when count < stamps.Length, a single call stays in range.
        stamps[count - 1].gameObject.SetActive(true);

        // The keys are stamp counts that earn a card and the values are the card passed to
        // GetCard; e.g. the 5th stamp starts GetCard(1).
        var loginCards = new Dictionary<int, int>() { { 2, 0 }, { 5, 1 }, { 8, 2 }, { 11, 3 }, { 14, 4 }, { 17, 5 }, { 20, 35 } };

        Logger.Log("count : " + count);
        Logger.Log("loginCards.ContainsKey : " + loginCards.ContainsKey(count));
        if (loginCards.ContainsKey(count)) {
            StartCoroutine(GetCard(loginCards[count]));
        }
        webAPI.SetLogin(Global.GetInstance().GetMonth(), count);
        webAPI.SetLastDate(webAPI.GetCurrentDate());
        webAPI.SendObject();
        // Taps are ignored until this coroutine sets canClose, which then lets OnMouseUp play
        // stamp_close.
        StartCoroutine(SetCanClose());
    }

    IEnumerator SetCanClose()
    {
        yield return new WaitForSeconds(0.6f);
        canClose = true;
    }

    IEnumerator GetCard(int card)
    {
        Logger.Log("GetCard card : " + card);
        yield return new WaitForSeconds(0.5f);
        // Setting selectMonth first makes GetVolForSelectMonth resolve from the bonus month for
        // both calls that follow. The Gacha scene is then loaded after a forced garbage
        // collection.
        Global.GetInstance().selectMonth = Global.GetInstance().GetMonth();
        Global.GetInstance().StartLoginBounus(Global.GetInstance().GetVolForSelectMonth(), card);
        FindObjectOfType<WebAPI>().OnCardGetted(Global.GetInstance().GetVolForSelectMonth(), card);
        System.GC.Collect();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Gacha");

    }

    public void Closed()
    {
        Destroy(gameObject);
    }
}
