/*
 * Static PlayerPrefs wrappers for a stored user id and for a subscription flag kept as the integer
 * 1 or 0.
 */
using System;
using UnityEngine;

public class SaveData {

	private const string seuid_key = "seuid_key";
	private const string IsSubscriptionKey = "is_subscription";

	public static string GetSEUID(){
		// Returns null when the key has never been set.
		return PlayerPrefs.GetString (seuid_key, null);
	}

	public static void SetSEUID(string seuid){
		PlayerPrefs.SetString (seuid_key, seuid);
		PlayerPrefs.Save ();
	}

	public static bool IsSubscription(){
		// A missing key counts as not subscribed.
		if (PlayerPrefs.HasKey (IsSubscriptionKey)) {
			return PlayerPrefs.GetInt (IsSubscriptionKey) == 1;
		}
		return false;
	}

	public static void InSubscription( DateTime inDate ){
		PlayerPrefs.SetInt (IsSubscriptionKey, 1);
	}

	public static void OutSubscription( ){
		PlayerPrefs.SetInt (IsSubscriptionKey, 0);
	}
}
