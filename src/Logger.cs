/*
 * Writes to the Unity console unless Defines.isDKids() returns true.
 */
using UnityEngine;

public class Logger {

	public static void Log(string str){

		if (Defines.isDKids ())
			return;

		Debug.Log (str);
	}

}
