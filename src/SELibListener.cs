/*
 * Starts user registration at launch and stays alive across scene loads under the fixed name
 * "SELibListener". In DKids builds, Awake reads the user id and kits id from the launching Android
 * intent, then registers. Otherwise, it registers at once if a seuId is saved, or asks the Android
 * plugin for a udid, whose result arrives in GetUDIDComplited. WaitDate meanwhile polls until a
 * seuId is saved, then calls WebAPI.GetDate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class SELibListener : MonoBehaviour {
	
	void Awake()
	{
		this.gameObject.name = "SELibListener";
		DontDestroyOnLoad(this.gameObject);
		// The polling coroutine is started only when this object is active during Awake.
		if(this.gameObject.active){
			StartCoroutine(WaitDate());
		}

		if(Defines.isDKids()) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		
			AndroidJavaObject ajo = activity.Call<AndroidJavaObject>("getIntent"); 
			AndroidJavaObject bundle = ajo.Call<AndroidJavaObject>("getExtras");    
			// A launch without extras has no bundle.
			string udid = bundle == null ? null : bundle.Call<string>("getString", "USERID");
			// Both extras come back null when the intent has no bundle. An empty or missing id is
			// replaced by "__not_dkits__", so the kits id is never empty.
			string kitsId = bundle == null ? null : bundle.Call<string>("getString", "ID");
			if(kitsId == null || kitsId.Length == 0) {
				kitsId = "__not_dkits__";
			}
			Global.GetInstance().SetKitsID(kitsId);

			if(!Defines.isDKids()) {
				Debug.Log (">>>>>>> 6 udid " + udid);
			}
			if (bundle != null) {
				// Releases the Java references once the needed strings have been read.
				bundle.Dispose();
			}
			ajo.Dispose();
			activity.Dispose();
			SELib.Instance().SetUDID(udid);
			SELib.Instance().udid = udid;
			SELib.Instance().RegistUser();
		} else {
			string userId = SaveData.GetSEUID();
			if (userId == null || userId.Length == 0) {
				if(!Defines.isDKids()) {
					Debug.Log (">>> call get udid");
				}
				AndroidJavaClass pluginClass = new AndroidJavaClass("jp.zenledex.util.unity.Users");
				// No registration happens here. It waits for the udid that GetUDIDComplited passes
				// to SELib.
				pluginClass.CallStatic("getUdid");
			} else {
				SELib.Instance().RegistUser();
			}
			// Non-DKids builds always get the fixed kits id "__android__".
			Global.GetInstance().SetKitsID("__android__");
		}
	}

	private bool CheckSignature()
	{
		return false;
	}

	void Start () {
		if(!Defines.isDKids()) {
			Debug.Log (">>>>>>>>>>>>>> SELibListener start");
		}
	}
	
	void Update () {
	}

	/// <summary>
	/// Stores the udid and then registers, following the same order as the DKids branch of Awake.
	/// </summary>
	private void GetUDIDComplited(string udid){
		if(!Defines.isDKids()) {
			Debug.Log(">>>>>>>>> GetUDIDComplited " + udid);
		}
		SELib.Instance().SetUDID(udid);
		SELib.Instance().udid = udid;
		SELib.Instance().RegistUser();
	}
	
	private void GetGCMRegistIdCompleted(string regId){
		// A null id is ignored. Otherwise it is sent to users/token, and the response is
		// discarded.
		if(regId != null){
			Action<IDictionary> action = delegate(IDictionary _json) {
			};
			SELib.Instance().RegistToken(regId, action);
		}
	}
	
	private void GetDeviceMessageIdCompleted(string regId){
		if(!Defines.isDKids()) {
			Debug.Log(">>>>>>>>> GetDeviceMessageIdCompleted " + regId);
		}
	}

	IEnumerator WaitDate(){

		// Keeps waiting, in 0.2 second steps, for as long as the saved SEUID is null or empty. It
		// ends only after registration has saved one.
		while(SaveData.GetSEUID() == null || SaveData.GetSEUID().Length == 0){
			yield return new WaitForSeconds(0.2f);
		}

		// A WebAPI object must exist in the scene by the time the SEUID appears.
		WebAPI webAPI = FindObjectOfType<WebAPI>();
		webAPI.GetDate();
	}
}
