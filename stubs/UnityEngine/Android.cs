// Stand-in for the Android bridge, the device and the publisher's Java plugin (UnityPlayer, Users
// and AppLink). The udid answer comes later, sent to the object named "SELibListener"; the app
// version is the setting GAME_VERSION; app links print what they would open.
using System;

namespace UnityEngine {

	public class AndroidJavaObject : IDisposable {
		protected string className;

		public AndroidJavaObject (string className) {
			this.className = className;
		}

		public T Call<T> (string methodName, params object[] args) {
			return default(T);
		}

		public T GetStatic<T> (string fieldName) {
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject ("android.app.Activity");
			return default(T);
		}

		public void CallStatic (string methodName, params object[] args) {
			if (methodName == "getUdid") {
				string udid = Guid.NewGuid ().ToString ();
				Engine.Later (() => GameObject.Find ("SELibListener")?.SendMessage ("GetUDIDComplited", udid));
			} else
				Engine.Print ("app link: " + methodName + " " + string.Join (" ", args));
		}

		public T CallStatic<T> (string methodName, params object[] args) {
			if (methodName == "getVersion")
				return (T)(object)(Environment.GetEnvironmentVariable ("GAME_VERSION") ?? "1.0.0");
			return default(T);
		}

		public void Dispose () {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}
	}
}
