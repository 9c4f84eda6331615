/*
 * Holds the player's saved progress and syncs it with a remote user-data service. GetDate starts a
 * chain: fetch the registration and current dates, then an OAuth token signed with an HMAC of the
 * SEUID, then the stored UserObject; any failed request ends the chain without notice. Once
 * loaded, the UserObject stays in memory as the copy that other code reads and writes through
 * WebAPI's accessors, and each card grant posts it straight back. Debug builds use the _DEV URL
 * templates.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// JSON-serialized save record: for each volume 1 to 12 a login count and 36 card flags, plus the
/// best level per operator and a last-date string.
/// </summary>
[Serializable]
public class UserObject
{
	public string last_date;
	public int add_level;
	public int sub_level;
	public int mul_level;
	public int div_level;
	public int login_1;
	public int login_2;
	public int login_3;
	public int login_4;
	public int login_5;
	public int login_6;
	public int login_7;
	public int login_8;
	public int login_9;
	public int login_10;
	public int login_11;
	public int login_12;
	/// <summary>
	/// 36 flags per volume, six binder pages of six: index (page-1)*6+slot, so page 6 covers 30 to
	/// 35.
	/// </summary>
	public bool[] card_1 = new bool[36];
	public bool[] card_2 = new bool[36];
	public bool[] card_3 = new bool[36];
	public bool[] card_4 = new bool[36];
	public bool[] card_5 = new bool[36];
	public bool[] card_6 = new bool[36];
	public bool[] card_7 = new bool[36];
	public bool[] card_8 = new bool[36];
	public bool[] card_9 = new bool[36];
	public bool[] card_10 = new bool[36];
	public bool[] card_11 = new bool[36];
	public bool[] card_12 = new bool[36];

	/// <summary>
	/// An unset date maps to a fixed fallback date; otherwise the string is parsed with the
	/// invariant culture, matching the format that WebAPI.SetLastDate writes.
	/// </summary>
	public DateTime GetLastDate()
	{
		if (last_date==null || last_date.Length==0) {
			return new DateTime(2000, 1, 1);
		}
		return DateTime.Parse (last_date, CultureInfo.InvariantCulture);
	}

	public void SetLastDate(string date)
	{
		last_date = date;
	}

	/// <summary>
	/// Unknown operator types read as 0.
	/// </summary>
	public int GetLevel(Global.OperatorType operatorType)
	{
		if (operatorType==Global.OperatorType.Tashizan) {
			return add_level;
		}
		else if (operatorType==Global.OperatorType.Hikizan) {
			return sub_level;
		}
		else if (operatorType==Global.OperatorType.Kakezan) {
			return mul_level;
		}
		else if (operatorType==Global.OperatorType.Warizan) {
			return div_level;
		}
		return 0;
	}

	/// <summary>
	/// Levels only rise: a lower or equal value is ignored, so storing 3 after 5 keeps 5. Unknown
	/// operator types change nothing.
	/// </summary>
	public void SetLevel(Global.OperatorType operatorType, int level)
	{
		if (operatorType==Global.OperatorType.Tashizan) {
			if (add_level < level) {
				add_level = level;
			}
		}
		else if (operatorType==Global.OperatorType.Hikizan) {
			if (sub_level < level) {
				sub_level = level;
			}
		}
		else if (operatorType==Global.OperatorType.Kakezan) {
			if (mul_level < level) {
				mul_level = level;
			}
		}
		else if (operatorType==Global.OperatorType.Warizan) {
			if (div_level < level) {
				div_level = level;
			}
		}
	}

	/// <summary>
	/// Returns the record's own array, so writes through it change the record. Any vol outside 1 to
	/// 12 gives null.
	/// </summary>
	public bool[] GetCardInfo(int vol)
	{
		if (vol == 1) {
			return card_1;
		} else if (vol == 2) {
			return card_2;
		} else if (vol == 3) {
			return card_3;
		} else if (vol == 4) {
			return card_4;
		} else if (vol == 5) {
			return card_5;
		} else if (vol == 6) {
			return card_6;
		} else if (vol == 7) {
			return card_7;
		} else if (vol == 8) {
			return card_8;
		} else if (vol == 9) {
			return card_9;
		} else if (vol == 10) {
			return card_10;
		} else if (vol == 11) {
			return card_11;
		} else if (vol == 12) {
			return card_12;
		}
		return null;
	}

	/// <summary>
	/// A vol outside 1 to 12 is ignored. An index past the array's end throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void OnCardGetted(int vol, int index)
	{
		if (vol == 1) {
			card_1 [index] = true;
		} else if (vol == 2) {
			card_2 [index] = true;
		} else if (vol == 3) {
			card_3 [index] = true;
		} else if (vol == 4) {
			card_4 [index] = true;
		} else if (vol == 5) {
			card_5 [index] = true;
		} else if (vol == 6) {
			card_6 [index] = true;
		} else if (vol == 7) {
			card_7 [index] = true;
		} else if (vol == 8) {
			card_8 [index] = true;
		} else if (vol == 9) {
			card_9 [index] = true;
		} else if (vol == 10) {
			card_10 [index] = true;
		} else if (vol == 11) {
			card_11 [index] = true;
		} else if (vol == 12) {
			card_12 [index] = true;
		}
	}

	/// <summary>
	/// Unknown volumes read as 0.
	/// </summary>
	public int GetLogin(int vol)
	{
		if (vol == 1) {
			return login_1;
		} else if (vol == 2) {
			return login_2;
		} else if (vol == 3) {
			return login_3;
		} else if (vol == 4) {
			return login_4;
		} else if (vol == 5) {
			return login_5;
		} else if (vol == 6) {
			return login_6;
		} else if (vol == 7) {
			return login_7;
		} else if (vol == 8) {
			return login_8;
		} else if (vol == 9) {
			return login_9;
		} else if (vol == 10) {
			return login_10;
		} else if (vol == 11) {
			return login_11;
		} else if (vol == 12) {
			return login_12;
		}
		return 0;
	}

	/// <summary>
	/// Unknown volumes are ignored, and only volume 1 logs the count.
	/// </summary>
	public void SetLogin(int vol, int count)
	{
		if (vol == 1) {
            UnityEngine.Debug.Log(">>>>>>>>>> SetLogin count " + count);
			login_1 = count;
		} else if (vol == 2) {
			login_2 = count;
		} else if (vol == 3) {
			login_3 = count;
		} else if (vol == 4) {
			login_4 = count;
		} else if (vol == 5) {
			login_5 = count;
		} else if (vol == 6) {
			login_6 = count;
		} else if (vol == 7) {
			login_7 = count;
		} else if (vol == 8) {
			login_8 = count;
		} else if (vol == 9) {
			login_9 = count;
		} else if (vol == 10) {
			login_10 = count;
		} else if (vol == 11) {
			login_11 = count;
		} else if (vol == 12) {
			login_12 = count;
		}
	}
}

public class WebAPI : MonoBehaviour {

	/// <summary>
	/// Keys for the HMAC in sha256; Awake picks one by build type.
	/// </summary>
	private const string s_selterix = "YOUR_PARTNER_SIGNING_KEY";
	private const string s_store = "YOUR_STORE_SIGNING_KEY";
	private const int ApplicationIDForWeb = 0;
	private const string Date_API_DEV = "https://staging-userdata.example/users/status/2?fields_register_datetime=1&seuid={0}&application={1}&fields_current_datetime=1";
	private const string Date_API = "https://userdata.example/users/status/2?fields_register_datetime=1&seuid={0}&application={1}&fields_current_datetime=1";
	private const string Token_API_DEV = "https://staging-userdata.example/oauth2/token?seuid={0}&signature={1}";
	private const string Token_API = "https://userdata.example/oauth2/token?seuid={0}&signature={1}";
	private const string API_DEV = "https://staging-userdata.example/users/objects/{0}";
	private const string API = "https://userdata.example/users/objects/{0}";

	/// <summary>
	/// These stay null until their requests succeed. Members that read them throw
	/// NullReferenceException before then, so check HasUserObject before using the level, card,
	/// login or date accessors.
	/// </summary>
	private SEDate seDate;
	private UserObject userObject;
	private APIToken apiToken;
	private string signingKey = string.Empty;

	void Awake ()
	{
		// Kept across scene loads, so the fetched record survives scene switches such as the load
		// of Menu.
		DontDestroyOnLoad (gameObject);

		if (Defines.isAppStoreGooglePlayBuild ()) {
			signingKey = s_store;
		} else {
			signingKey = s_selterix;
		}
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	IEnumerator __GetDate (string userId)
	{
		int appId = SELib.Instance ().application;

		// The query takes SaveData's SEUID and the SELib application id.
		var www = new WWW (string.Format (Debug.isDebugBuild ? Date_API_DEV : Date_API, SaveData.GetSEUID (), appId));

		yield return www;

		Logger.Log (">>>>>>> www " + www.url);
		// Only an error-free response moves on: the dates go to Global, and the token request
		// follows.
		if (www.error == null || www.error.Length == 0) {
			seDate = JsonUtility.FromJson<SEDate> (www.text);
			Logger.Log (">>>>> se date " + seDate.GetStartDate () + " : " + seDate.GetNowDate ());
			Global.GetInstance ().InitDate (seDate.GetStartDate (), seDate.GetNowDate ());
			GetToken (SaveData.GetSEUID ());
		}
	}

	public void GetDate ()
	{
		StartCoroutine (__GetDate (SELib.Instance ().GetUserId ()));
	}

	IEnumerator __GetToken (string token_api)
	{
		if (!Defines.isSelteRix ()) {
            UnityEngine.Debug.Log(">> token api requested");
		}

		var www = new WWW (token_api);

		yield return www;

		if (!Defines.isSelteRix ()) {
            UnityEngine.Debug.Log(">> www.text length " + (www.text == null ? 0 : www.text.Length));
		}

		// On error the chain stops here and apiToken stays null, so GetObject is not reached from
		// this path.
		if (www.error != null && www.error.Length > 0) {
			yield break;
		}

		apiToken = JsonUtility.FromJson<APIToken> (www.text);

		if (!Defines.isSelteRix ()) {
            UnityEngine.Debug.Log(">> token received");
		}

		GetObject ();
	}

	public void GetToken (string seuid)
	{

		// A token is requested only once, and later calls do nothing. The signature is the HMAC of
		// the same SEUID used in the query.
		if (apiToken == null) {
			if (Debug.isDebugBuild) {
				StartCoroutine (__GetToken (string.Format (Token_API_DEV, seuid, sha256 (seuid))));
			} else {
				StartCoroutine (__GetToken (string.Format (Token_API, seuid, sha256 (seuid))));
			}
		}
	}

	/// <summary>
	/// Requires apiToken, because reading apiToken.token throws if the token request has not
	/// succeeded.
	/// </summary>
	IEnumerator __GetObject ()
	{
		WWWForm form = new WWWForm ();

		var headers = form.headers;
		headers ["Authorization"] = apiToken.token;

		WWW www;
		// With no post data and only headers, WWW sends a GET.
		if (Debug.isDebugBuild) {
			www = new WWW (string.Format (API_DEV, Global.GetInstance().GetKitsId()), null, headers);
		} else {
			www = new WWW (string.Format (API, Global.GetInstance().GetKitsId()), null, headers);
		}

		if (!Defines.isSelteRix ()) {
            UnityEngine.Debug.Log(">>>>> __GetObject (0) www " + www.url);
		}

		yield return www;

		if (!Defines.isSelteRix ()) {
            UnityEngine.Debug.Log(">>>>> __GetObject (0) error " + www.error);
		}

		if (!Defines.isSelteRix ()) {
            UnityEngine.Debug.Log(">>>>> __GetObject (1) " + www.text);
		}

		if (www.error == null || www.error.Length == 0) {
			ResponceObject obj = JsonUtility.FromJson<ResponceObject> (www.text);

			// A missing object_val or a body under 30 characters counts as a new user. A blank
			// record is created and posted so the server has one.
			if (obj.object_val == null || www.text.Length<30) {
				// もしログイン回数が取得できなかった場合
				userObject = new UserObject ();
				// Store builds start new users with 10 logins for volume 1 and 1 for volume 2.
				if (Defines.isAppStoreGooglePlayBuild ()) {
					SetLogin (1, 10);
					SetLogin (2, 1);
					if (!Defines.isSelteRix ()) {
                        UnityEngine.Debug.Log(">>>>> __GetObject (10) set value");
					}
				}
				SendObject ();
			} else {
				userObject = obj.object_val;
				if (!Defines.isSelteRix ()) {
                    UnityEngine.Debug.Log(">>>>> __GetObject (3)" + userObject.GetLogin(1));
				}
			}
		} else {
			// On error, userObject keeps whatever it held before, which is null on the first run.
			if (!Defines.isSelteRix ()) {
                UnityEngine.Debug.Log(">>>>> __GetObject error " + www.error);
			}
		}
	}

	public void GetObject ()
	{
		StartCoroutine (__GetObject ());
	}

	/// <summary>
	/// Posts the whole record as JSON in the object_val form field to the same URL, authorized with
	/// the token. The result is only logged, so a failed save is not retried here.
	/// </summary>
	IEnumerator __SendObject ()
	{
		WWWForm form = new WWWForm ();

		var headers = form.headers;
		headers ["Authorization"] = apiToken.token;

		form.AddField ("object_val", JsonUtility.ToJson (userObject));

		WWW www;
		if (Debug.isDebugBuild) {
			www = new WWW (string.Format (API_DEV, Global.GetInstance().GetKitsId()), form.data, headers);
		} else {
			www = new WWW (string.Format (API, Global.GetInstance().GetKitsId()), form.data, headers);
		}

		yield return www;

		if (!Defines.isSelteRix()) {
            UnityEngine.Debug.Log(">>>>>>> send object error " + www.error);
		}
	}

	public void SendObject ()
	{
		StartCoroutine (__SendObject ());
	}

	/// <summary>
	/// HMAC-SHA256 of the UTF-8 string keyed with signingKey, written as lowercase hex with two
	/// digits per byte, so 32 bytes give 64 characters.
	/// </summary>
	private string sha256 (string srcStr)
	{
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		Byte[] srcByte = encoding.GetBytes(srcStr);
		Byte[] keyByte = encoding.GetBytes(signingKey);
		HMACSHA256 dataMACsha256 = new HMACSHA256(keyByte);

		Byte[] hmsha256 = dataMACsha256.ComputeHash(srcByte);  

		string returnStr = string.Empty;
		foreach(var b in hmsha256){
			returnStr += string.Format("{0,0:x2}", b);
		}
		return returnStr;
	}

	public DateTime GetStartDate()
	{
		return seDate.GetStartDate ();
	}

	public void SetLastDate(DateTime lastDate)
	{
		// Stored with the invariant short date pattern (month/day/year), which GetLastDate parses
		// back with the same culture.
		userObject.SetLastDate (lastDate.ToString ("d", CultureInfo.InvariantCulture));
	}

	public DateTime GetLastDate()
	{
		return userObject.GetLastDate ();
	}

	/// <summary>
	/// These accessors change only the in-memory record; of the setters here, only OnCardGetted
	/// sends it to the server.
	/// </summary>
	public int GetAddLevel()
	{
		return userObject.GetLevel (Global.OperatorType.Tashizan);
	}

	public void SetAddLevel(int level)
	{
		userObject.SetLevel (Global.OperatorType.Tashizan, level);
	}

	public int GetSubLevel()
	{
		return userObject.GetLevel (Global.OperatorType.Hikizan);
	}

	public void SetSubLevel(int level)
	{
		userObject.SetLevel (Global.OperatorType.Hikizan, level);
	}

	public int GetMulLevel()
	{
		return userObject.GetLevel (Global.OperatorType.Kakezan);
	}

	public void SetMulLevel(int level)
	{
		userObject.SetLevel (Global.OperatorType.Kakezan, level);
	}

	public int GetDivLevel()
	{
		return userObject.GetLevel (Global.OperatorType.Warizan);
	}

	public void SetDivLevel(int level)
	{
		userObject.SetLevel (Global.OperatorType.Warizan, level);
	}

	/// <summary>
	/// Dispatches by operator type. Unknown types read as 0 and are ignored when written.
	/// </summary>
	public int GetLevel(Global.OperatorType operatorType)
	{
		if (operatorType==Global.OperatorType.Tashizan) {
			return GetAddLevel ();
		}
		else if (operatorType==Global.OperatorType.Hikizan) {
			return GetSubLevel ();
		}
		else if (operatorType==Global.OperatorType.Kakezan) {
			return GetMulLevel ();
		}
		else if (operatorType==Global.OperatorType.Warizan) {
			return GetDivLevel ();
		}
		return 0;
	}

	public void SetLevel(Global.OperatorType operatorType, int level)
	{
		if (operatorType==Global.OperatorType.Tashizan) {
			SetAddLevel (level);
		}
		else if (operatorType==Global.OperatorType.Hikizan) {
			SetSubLevel (level);
		}
		else if (operatorType==Global.OperatorType.Kakezan) {
			SetMulLevel (level);
		}
		else if (operatorType==Global.OperatorType.Warizan) {
			SetDivLevel (level);
		}
	}

	/// <summary>
	/// Hands back the record's own flag array; a vol outside 1 to 12 gives null.
	/// </summary>
	public bool[] GetCardInfo(int vol)
	{
		return userObject.GetCardInfo(vol);
	}

	/// <summary>
	/// Marks the card owned and posts the whole record at once, so each card grant is saved.
	/// </summary>
	public void OnCardGetted(int vol, int index)
	{
		userObject.OnCardGetted(vol, index);
		SendObject ();
	}

	public int GetLogin(int vol)
	{
		return userObject.GetLogin (vol);
	}

	public void SetLogin(int vol, int count)
	{
		userObject.SetLogin (vol, count);
	}

	public DateTime GetCurrentDate()
	{
		// Parsed with the current culture, unlike GetLastDate, which uses the invariant culture.
		return DateTime.Parse (seDate.current_datetime);
	}

	/// <summary>
	/// True once a record has been fetched or created; the accessors above need it.
	/// </summary>
	public bool HasUserObject()
	{
		return userObject != null;
	}
}
