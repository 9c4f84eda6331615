/*
 * Holds app-wide state in one lazily created Global: the selected operator, level and month, login
 * bonus, kit id and the last menu selection, each read back through a matching getter. The month
 * comes from InitDate, which counts blocks of days between two DateTimes, or from SetMonth.
 * Subscription state is not kept here but passed straight to SaveData, so it lasts across restarts
 * while the rest lasts only for the running process.
 */
using System;
using UnityEngine;

public class Global
{

    /// <summary>
    /// Created on the first GetInstance call; every later caller shares the same object.
    /// </summary>
    private static Global instance;

    public enum OperatorType {
        Tashizan,
        Hikizan,
        Kakezan,
        Warizan,
    }

    public OperatorType selectOperator;

    public int seed;

    public int selectLevel = 1;

    public int selectMonth;

    private bool isSubscription;

    public int month = 12;

    private string kitsId = string.Empty;

    private int loginVol;

    private int loginCard;

    private bool isLoginBounus;

    /// <summary>
    /// True until OnMenuOpened runs once, so only a check before the first menu open sees true.
    /// </summary>
    private bool isNotOpenMenu = true;

    private OperatorType selectMenuOperatorType;

    private bool isSelectMondai;

    private float selectMondaiPos;

    private float selectKaisetsuPos;

    public static Global GetInstance ()
    {
        if (instance == null)
            instance = new Global ();

        return instance;
    }

    public void InSubscription(){
        SaveData.InSubscription(DateTime.Now);
    }

    public bool Subscription(){
        return SaveData.IsSubscription();
    }

    public void SetSeed(int seed)
    {
        this.seed = seed;
    }

    public int GetMonth()
    {
        return month;
    }

    public void SetMonth(int month)
    {
        this.month = month;
    }

    public int GetSelectMonth()
    {
        return selectMonth;
    }

    /// <summary>
    /// Subtracts 12 while the value is above 12, e.g. 25 gives 13 and then 1; 12 or less, including
    /// 0 or negatives, comes back unchanged.
    /// </summary>
    public int GetVolForSelectMonth()
    {
        int vol = selectMonth;

        while (vol > 12)
            vol -= 12;

        return vol;
    }

    public int GetVol()
    {
        return (month % 13) + 1;
    }

    public void InitDate(DateTime startTime, DateTime currentTime)
    {
        // Whole days from the start time to the current time.
        int dist = (currentTime - startTime).Days;
        // The day count is logged only when Defines.isDKids() returns false.
        if (!Defines.isDKids())
            Debug.Log("dist " + dist);

        // Thirty-day blocks starting at 1, e.g. 65 days gives 3.
        month = (dist / DoraDate.UpdatingTheNumberOfDays) + 1;
    }

    public bool IsLoginBounus()
    {
        return isLoginBounus;
    }

    /// <summary>
    /// Raises the flag read by IsLoginBounus; no method in this class lowers it again.
    /// </summary>
    public void StartLoginBounus(int vol, int card)
    {
        loginVol = vol;
        loginCard = card;

        isLoginBounus = true;
    }

    public int LoginBounusVol()
    {
        return loginVol;
    }

    public int LoginBounusCard()
    {
        return loginCard;
    }

    public void SetKitsID(string __kitsId)
    {
        this.kitsId = __kitsId;
    }

    public string GetKitsId()
    {
        return kitsId;
    }

    public void OnMenuOpened(){
        this.isNotOpenMenu = false;
    }

    public bool IsFarstOpen(){
        return isNotOpenMenu;
    }

    /// <summary>
    /// Stores the operator, the mondai flag and both scroll positions together, so the getters
    /// below can restore the menu as it was.
    /// </summary>
    public void OnSelectMenu(OperatorType operatorType, bool isMondai, float mondaiPos, float kaisetsuPos){
        this.selectMenuOperatorType = operatorType;
        this.isSelectMondai = isMondai;
        this.selectMondaiPos = mondaiPos;
        this.selectKaisetsuPos = kaisetsuPos;
    }

    public OperatorType GetSelectMenuOperatorType(){
        return selectMenuOperatorType;
    }

    public float GetSelectMondaiPos(){
        return selectMondaiPos;
    }

    public float GetSelectKaisetsuPos(){
        return selectKaisetsuPos;
    }

    public bool IsSelectMondai(){
        return isSelectMondai;
    }
}
