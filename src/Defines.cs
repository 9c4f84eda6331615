/*
 * Static build flags behind getters: DKids and SelteRix default to false, and the store-build flag
 * is true.
 */
using UnityEngine;

public class Defines
{
	static bool __isDKids;

	static bool __isSelteRix;

	static bool __isAppStoreGooglePlayBuild = true;

	public static bool isAppStoreGooglePlayBuild()
	{
		return __isAppStoreGooglePlayBuild;
	}

	
	public static bool isDKids()
	{
		return __isDKids;
	}

	public static bool isSelteRix()
	{
		return __isSelteRix;
	}
}
