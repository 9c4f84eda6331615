/*
 * Client for the app's backend web API. It is a lazily created singleton that holds the app and
 * device identity: platform, application number, version, udid and the server user id seuId. Each
 * endpoint method builds a parameter dictionary and hands it, with a callback, to an APITask
 * component. The URL used is the dev one or the production one depending on isDebug. RegistUser
 * must set seuId before the methods that send it. After registering, it posts an access log once
 * and checks the subscription status.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;


public class SELib
{
	/// <summary>
	/// The int value is sent as the "platform" parameter. For example, Android is sent as "1".
	/// </summary>
	public enum Platform{
		iOS = 0,
		Android = 1,
		Kindle = 3,
		Windows = 7,
		EDITOR  = 8
	}

		/// <summary>
		/// The endpoint constants below spell out their full URLs instead of building on these
		/// roots, so editing a root here leaves them unchanged.
		/// </summary>
		public const string DEV_API_ROOT               = "https://dev.apps.kidsapi.example/"; //開発環境
		public const string API_ROOT                   = "https://apps.kidsapi.example/"; //本番環境
	
	/// <summary>
	/// Each DEV_ constant has a production twin with the same suffix. Every request picks one of
	/// the pair through isDebug.
	/// </summary>
	private const string DEV_SE_API_USERS_ADD   = "https://dev.apps.kidsapi.example/users/add/2?";
	private const string DEV_SE_API_USERS_STATUS   = "https://dev.apps.kidsapi.example/users/status/2?";
	private const string DEV_SE_API_USERS_TOKEN = "https://dev.apps.kidsapi.example/users/token?";


	private const string DEV_SE_API_LOG_ACCESS = "https://dev.apps.kidsapi.example/log/access?";
	private const string DEV_SE_API_LOG_PLAY = "https://dev.apps.kidsapi.example/log/play?";
	private const string DEV_SE_API_VERSION_RESOURCE = "https://dev.apps.kidsapi.example/version/resource?";

	private const string DEV_SE_API_TRANSACTIONS_START    = "https://dev.apps.kidsapi.example/transactions/start?";
	private const string DEV_SE_API_TRANSACTIONS_PURCHASED    = "https://dev.apps.kidsapi.example/transactions/purchased?";

	private const string DEV_SE_API_INFOMATION_APP = "https://dev.apps.kidsapi.example/information/app?";
	private const string DEV_SE_API_HANDLER = "https://dev.apps.kidsapi.example/handler?";
	private const string DEV_SE_API_IDENTIFIER = "https://dev.apps.kidsapi.example/users/set/identifier?";
	private const string DEV_SE_API_UUID = "https://dev.apps.kidsapi.example/gen/uuid";

	private const string DEV_SE_API_CROSSPROMO = "https://dev.apps.kidsapi.example/infomation/crosspromo?";

	private const string DEV_SE_API_SUBSCRIPTION_STATUS           = "https://dev.apps.kidsapi.example/subscription/status?";
	private const string DEV_SE_API_SUBSCRIPTION_REGISTER           = "https://dev.apps.kidsapi.example/subscription/register?";

	private const string SE_API_USERS_ADD   = "https://apps.kidsapi.example/users/add/2?";
	private const string SE_API_USERS_STATUS   = "https://apps.kidsapi.example/users/status/2?";
	private const string SE_API_USERS_TOKEN = "https://apps.kidsapi.example/users/token?";

	private const string SE_API_LOG_ACCESS = "https://apps.kidsapi.example/log/access?";
	private const string SE_API_LOG_PLAY = "https://apps.kidsapi.example/log/play?";
	private const string SE_API_VERSION_RESOURCE = "https://apps.kidsapi.example/version/resource?";

	private const string SE_API_TRANSACTIONS_START    = "https://apps.kidsapi.example/transactions/start?";
	private const string SE_API_TRANSACTIONS_PURCHASED    = "https://apps.kidsapi.example/transactions/purchased?";

	private const string SE_API_INFOMATION_APP = "https://apps.kidsapi.example/information/app?";
	private const string SE_API_HANDLER = "https://apps.kidsapi.example/handler?";
	private const string SE_API_IDENTIFIER = "https://apps.kidsapi.example/users/set/identifier?";
	private const string SE_API_UUID = "https://apps.kidsapi.example/gen/uuid";

	private const string SE_API_CROSSPROMO = "https://apps.kidsapi.example/infomation/crosspromo?";

	private const string SE_API_SUBSCRIPTION_STATUS           = "https://apps.kidsapi.example/subscription/status?";
	private const string SE_API_SUBSCRIPTION_REGISTER           = "https://apps.kidsapi.example/subscription/register?";

	/// <summary>
	/// Set in Instance from Debug.isDebugBuild. It selects the dev URLs and is also sent as
	/// is_debug by TransactionPurchased.
	/// </summary>
	public bool isDebug;
	public string version = "none";
	/// <summary>
	/// Set in Instance to 126 or 139 depending on Defines.isAppStoreGooglePlayBuild. Every request
	/// sends it as the "application" parameter.
	/// </summary>
	public int application;
	public Platform platform;
	/// <summary>
	/// deviceName and os are fixed at construction from SystemInfo and sent by the access log and
	/// AppInfomation.
	/// </summary>
	public readonly string deviceName;
	public readonly string os;
	public readonly string vendorId;
	/// <summary>
	/// Becomes true only after an access-log response reports status true. From then on
	/// PostAccessLog sends nothing for the life of this instance, because the flag is not saved.
	/// </summary>
	private bool accessLog;
	public string uuid;
	public string udid;
	/// <summary>
	/// Server user id. It stays null until RegistUser loads it from SaveData or receives it from
	/// users/add, and the requests send it as it stands.
	/// </summary>
	private string seuId;

	public bool inited;

	public SELib(){
		deviceName = SystemInfo.deviceModel;
		os = SystemInfo.operatingSystem;
	}
	
	private static SELib self = null;

	/// <summary>
	/// Only the first call creates and configures the instance. Later calls return the same object.
	/// The platform is always set to Android here, and the version is read through the Android
	/// plugin, so the first call goes through AndroidJavaClass.
	/// </summary>
	public static SELib Instance()
	{
		if(self == null)
		{
			self = new SELib();
			if(Debug.isDebugBuild)
			{
				self.isDebug = true;
			}
			else
			{
				self.isDebug = false;
			}
			self.platform = Platform.Android;
			if(Defines.isAppStoreGooglePlayBuild()) {
				self.application = 126;
			} else {
				self.application = 139;
			}
			self.version = self.GetAppVersionName_Android();
		}
		return self;
	}

	public void SetUUDI(string uuid){
		this.uuid = uuid;
	}
	
	public void SetUDID(string udid){
		this.udid = udid;
	}

	/// <summary>
	/// Treats an empty seuId the same as a missing one, so callers only need to test for null.
	/// </summary>
	public string GetUserId(){
		if(seuId != null && !seuId.Equals(string.Empty))
		{
			return seuId;
		}
		return null;
	}

	/**
	 * 課金ユーザーのチェック
	 */
	public void CallToUserStatus() {
		Debug.Log ("CallToUserStatus start");
		// Only store builds check the subscription; other builds return before any request is
		// made.
		if (!Defines.isAppStoreGooglePlayBuild()) {
			return;
		}
		Debug.Log ("CallToUserStatus 1");
		Action<IDictionary> action = delegate(IDictionary json) {
			foreach (var key in json.Keys) {
				Logger.Log (">>>>>> key " + key + "  :  " + json[key]);
			}

			// The keys are unboxed as bool. The saved subscription state changes only when status
			// is true; a false status leaves it untouched.
			if ((bool)json ["status"]) {
				if ((bool)json ["unlimited"]) {
					Debug.Log(">>>>>> subscription status true");
					// Passes the current local time to SaveData.InSubscription.
					SaveData.InSubscription (DateTime.Now);
				} else {
					Debug.Log(">>>>>> subscription status false");
					SaveData.OutSubscription();
				}
			}
		};
		Debug.Log ("CallToUserStatus 2");
		UserStatus (action);
	}

	public void RegistUser(){
		if (!Defines.isDKids()) {
			Debug.Log (">>>>>>> register 1");
		}

		// A seuId saved on an earlier launch skips users/add and goes straight to the access log
		// and the status check.
		seuId = SaveData.GetSEUID ();
		if (seuId != null && seuId.Length > 0) {
			PostAccessLog();
			CallToUserStatus ();
			return;
		}
		if (!Defines.isDKids()) {
			Debug.Log (">>>>>>> register 3");
		}
		if (!Defines.isDKids()) {
			Debug.Log (">>>>>>>>> Register ");
		}

		Action<IDictionary> action = delegate(IDictionary json) {
			// A null response leaves seuId unset, so no access log or status check follows.
			if(json != null){
				seuId = (string)json["seuid"];
				// Saved so that the next launch takes the early branch above.
				SaveData.SetSEUID(seuId);
				PostAccessLog();
				if (!Defines.isDKids()) {
					Debug.Log(">>>>>>>>> seuid " + seuId);
				}
				CallToUserStatus ();
			}
		};
		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms.Add("platform", ((int)platform).ToString());
		parms.Add("application", application.ToString());
		// udid comes from SetUDID. SELibListener sets it before it calls RegistUser.
		parms.Add("udid", udid);
		APITask apiTask = GetAPITask();
		apiTask.Get(isDebug ? DEV_SE_API_USERS_ADD : SE_API_USERS_ADD, parms, action);
	}
	
	public void UserStatus(Action<IDictionary> action){
		
		Dictionary<string, string> parms = new Dictionary<string, string>();
		// Sends seuId as it stands. Called from CallToUserStatus only after RegistUser has set it.
		parms.Add("seuid", seuId);
		parms.Add("application", application.ToString());
		parms.Add("fields_unlimited", "1");
		parms.Add("fields_months_register", "1");
		parms.Add("fields_months_subscribe", "1");
		APITask apiTask = GetAPITask();
		apiTask.Get(isDebug ? DEV_SE_API_USERS_STATUS : SE_API_USERS_STATUS, parms, action);
	}

	public void RegistToken(string token, Action<IDictionary> action){

		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms.Add("platform", ((int)platform).ToString());
		parms.Add("application", application.ToString());
		parms.Add("udid", udid);
		parms.Add("token", token);

		APITask apiTask = GetAPITask();
		// This and SubscriptionRegister use Post; the other requests use Get.
		apiTask.Post(isDebug ? DEV_SE_API_USERS_TOKEN : SE_API_USERS_TOKEN, parms, action);
	}

	public void PostAccessLog(){
		if (!Defines.isDKids()) {
			Debug.Log(">>> post " + seuId);
		}
		// This guard, together with the accessLog flag, limits the log to one successful post per
		// instance. A failed or false response lets a later call try again.
		if(!accessLog)
		{
			Action<IDictionary> action = delegate(IDictionary json) {
				
				Logger.Log(">>>>>> post access log " + json["status"]);
				if((bool)json["status"])
				{
					accessLog = true;
				}
			};

			Dictionary<string, string> parms = new Dictionary<string, string>();
			parms.Add("seuid", seuId);
			parms.Add("device_name", deviceName);
			parms.Add("os", os);
			parms.Add("app_version", version);
			parms.Add("application", application.ToString());
			APITask apiTask = GetAPITask();
			apiTask.Get(isDebug ? DEV_SE_API_LOG_ACCESS : SE_API_LOG_ACCESS, parms, action);
		}
	}

	public void PostPlayLog(string contentId, string actionId, string type, Action<IDictionary> action, params string[] extraVal){

		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms.Add("seuid", seuId);
		parms.Add("application", application.ToString());
		parms.Add("app_version", version);
		// Null optional values are left out instead of being sent empty.
		if(contentId != null){ parms.Add("content_id", contentId); }
		if(actionId != null){ parms.Add("action_id", actionId); }
		if(type != null){ parms.Add("type", type); }
		if(extraVal != null){
			for(int i = 0; i < extraVal.Length; ++i) {
				// The keys are numbered from 1 behind a fixed "extra_val_0" prefix. Two extras
				// give extra_val_01 and extra_val_02, and a tenth would give extra_val_010.
				parms.Add("extra_val_0" + (i + 1), extraVal[i]);
			}
		}

		APITask apiTask = GetAPITask();
		apiTask.Get(isDebug ? DEV_SE_API_LOG_PLAY : SE_API_LOG_PLAY, parms, action);
	}

	/// <summary>
	/// The version parameter hides the field, which is why app_version reads this.version.
	/// </summary>
	public void ResouceVersion(string version, Action<IDictionary> action){

		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms.Add("seuid", seuId);
		parms.Add("application", application.ToString());
		parms.Add("version", version);
		parms.Add("app_version", this.version);
		APITask apiTask = GetAPITask();
		apiTask.Get(isDebug ? DEV_SE_API_VERSION_RESOURCE : SE_API_VERSION_RESOURCE, parms, action);
	}

	public void TransactionStart(string transactionId, string productId, Action<IDictionary> action){
		// Passing a null splitId leaves split_id out of the request.
		TransactionStart(null, transactionId, productId, action);
	}

	public void TransactionStart(string splitId, string transactionId, string productId, Action<IDictionary> action){

		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms.Add("seuid", seuId);
		parms.Add("application", application.ToString());
		if(splitId != null){ parms.Add("split_id", splitId); }
		parms.Add("transaction_id", transactionId);
		parms.Add("product_id", productId);
		
		APITask apiTask = GetAPITask();
		apiTask.Get(isDebug ? DEV_SE_API_TRANSACTIONS_START : SE_API_TRANSACTIONS_START, parms, action);
	}

	public void TransactionPurchased(bool restore,string transactionId, string productId, string token, Action<IDictionary> action){
		TransactionPurchased (restore, null, transactionId, productId, token, action);
	}

	public void TransactionPurchased(bool restore, string pointSplitId, string transactionId, string productId, string token, Action<IDictionary> action){
		// Without a seuId no request is made and the callback receives null at once, so callers
		// must handle a null response.
		if (seuId == null || seuId.Length == 0) {
			action (null);
			return;
		}

		Dictionary<string, string> parms = new Dictionary<string, string>();
		// Booleans are sent as "1" or "0".
		parms.Add("restore",  restore?"1":"0");

		parms.Add("seuid", seuId);
		parms.Add("application", application.ToString());
		if(pointSplitId != null){ parms.Add("point_split_id", pointSplitId); }
		parms.Add("transaction_id", transactionId);
		parms.Add("product_id", productId);
		// This uses the isDebug field, while SubscriptionRegister sends its own debug argument.
		parms.Add("is_debug", isDebug?"1":"0");
		parms.Add("token", token);
		parms.Add("app_version", version);
		
		APITask apiTask = GetAPITask();
		apiTask.Get(isDebug ? DEV_SE_API_TRANSACTIONS_PURCHASED : SE_API_TRANSACTIONS_PURCHASED, parms, action);

	}

	public void SubscriptionStatus(Action<IDictionary> action){

		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms.Add("seuid", seuId);
		parms.Add("application", application.ToString());
		
		APITask apiTask = GetAPITask();
		apiTask.Get(isDebug ? DEV_SE_API_SUBSCRIPTION_STATUS : SE_API_SUBSCRIPTION_STATUS, parms, action);
	}

	public void SubscriptionRegister(string subscriptionId, bool restore, bool debug, string token, Action<IDictionary> action){
		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms.Add("seuid", seuId);
		parms.Add("application", application.ToString());
		parms.Add("subscription_id", subscriptionId);
		parms.Add("restore", restore?"1":"0");
		parms.Add("is_debug", debug?"1":"0");
		parms.Add("token", token);
		
		APITask apiTask = GetAPITask();
		apiTask.Post(isDebug ? DEV_SE_API_SUBSCRIPTION_REGISTER : SE_API_SUBSCRIPTION_REGISTER, parms, action);
	}

	/**
	 *  アプリリンク情報を問い合わせる
	 */
	public void AppLink(Action<IDictionary> action){
		
		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms.Add("seuid", seuId);
		parms.Add("application", application.ToString());
		parms.Add("app_version", version);
		APITask apiTask = GetAPITask();
		apiTask.Get(isDebug ? DEV_SE_API_INFOMATION_APP : SE_API_INFOMATION_APP, parms, action);
	}


	public void TransitionToAppLink(IDictionary json){
		// Expects a "link" object holding url, package_name and class_name. A missing key or a
		// wrong type fails on these casts.
		IDictionary link = (IDictionary) json["link"];
		string url = (string)link["url"];
		string package = (string)link["package_name"];
		string cls = (string)link["class_name"];

		AndroidJavaClass appLink = new AndroidJavaClass("jp.zenledex.util.unity.AppLink");
		// The Kindle variant is chosen only if platform has been changed from the Android value
		// that Instance sets. Both calls pass package, class and url in that order.
		if(platform == Platform.Kindle){
			appLink.CallStatic("goAppForKindle", new object[3]{package, cls, url});
		} else {
			appLink.CallStatic("goApp", new object[3]{package, cls, url});
		}

	}

	public void GoStore(string appStoreId){
	}

	public void GoStoreAndroid(string package){
		AndroidJavaClass appLink = new AndroidJavaClass("jp.zenledex.util.unity.AppLink");
		// Chooses between the Kindle store and the normal store the same way TransitionToAppLink
		// chooses its variant.
		if(platform == Platform.Kindle){
			appLink.CallStatic("goKindleStore", new object[1]{package});
		} else {
			appLink.CallStatic("goStore", new object[1]{package});
		}
	}



	public void AppInfomation(string location, Action<IDictionary> action){

		Dictionary<string, string> parms = new Dictionary<string, string>();
		// Same endpoint family as the access log, with a caller-chosen location and the device
		// fields added.
		parms.Add("location", location);
		parms.Add("application", application.ToString());
		parms.Add("seuid", seuId);
		parms.Add("app_version", version);
		parms.Add("device_name", deviceName);
		parms.Add("os", os);
		APITask apiTask = GetAPITask();
		apiTask.Get(isDebug ? DEV_SE_API_HANDLER : SE_API_HANDLER, parms, action);
	}

	public void CrossPromo(Action<IDictionary> action){

		// Only a system language reported as Japanese sends "ja". Every other language falls back
		// to "en".
		string language = "en";
		string loc = Application.systemLanguage.ToString();
		if(loc.Equals("Japanese")){
			language = "ja";
		}
		
		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms.Add("seuid", seuId);
		parms.Add("language", language);
		parms.Add("app_version", version);
		parms.Add("application", application.ToString());

		APITask apiTask = GetAPITask();
		apiTask.Get(isDebug ? DEV_SE_API_CROSSPROMO : SE_API_CROSSPROMO, parms, action);
	}

	/// <summary>
	/// Reuses the first APITask found in the scene or creates one on a new GameObject, so the first
	/// request also creates the component.
	/// </summary>
	private APITask GetAPITask(){
		APITask apiTask = UnityEngine.Object.FindObjectOfType<APITask>();
		if(!apiTask){
			GameObject gameObject = new GameObject("APITask");
			apiTask = gameObject.AddComponent<APITask>();
		}
		return apiTask;
	}

	public string GetAppVersionName_Android() {

		AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The current activity is passed to the plugin's getVersion, which returns the version
		// string.
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("jp.zenledex.util.unity.Users");
		//版本情報を取得する
		return pluginClass.CallStatic<string>("getVersion", unityActivity);
	}
	private AndroidJavaObject GetPackageInfo(){
		
		AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaObject unityActivityApplicationContext = unityActivity.Call<AndroidJavaObject>("getApplicationContext");
		AndroidJavaObject packageManager = unityActivityApplicationContext.Call<AndroidJavaObject>("getPackageManager");
		// Asks PackageManager for this app's own package info, looked up by package name with the
		// GET_ACTIVITIES flag.
		return packageManager.Call<AndroidJavaObject>("getPackageInfo", new object[]{unityActivityApplicationContext.Call<string>("getPackageName"),packageManager.GetStatic<int>("GET_ACTIVITIES")});
	}



	
	
}
