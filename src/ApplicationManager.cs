/*
 * Kills the running process on pause whenever Defines.isDKids() returns true.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
	void OnApplicationPause (bool pauseStatus) {

		if (pauseStatus == true && true == Defines.isDKids ())
		{
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		}
	}
}
