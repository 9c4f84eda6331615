// Stand-in for the native dialog plugin: it prints the dialog and hands the player's answer to
// the callback.
using System;
using UnityEngine;

public class DialogManager {
	public static DialogManager Instance = new DialogManager ();
	string yes = "OK";
	string no = "Cancel";
	Action<bool> pending;

	public bool IsOpen {
		get { return pending != null; }
	}

	public void SetLabel (string decide, string cancel, string close) {
		yes = decide;
		no = cancel;
	}

	public void ShowSelectDialog (string message, Action<bool> callback) {
		Engine.Print ("dialog: " + message + " [" + yes + " / " + no + "]");
		pending = callback;
	}

	public void ShowSubmitDialog (string message, Action<bool> callback) {
		Engine.Print ("dialog: " + message + " [" + yes + "]");
		pending = callback;
	}

	/// <summary>The player's answer to the open dialog.</summary>
	public void Answer (bool result) {
		Action<bool> callback = pending;
		pending = null;
		callback?.Invoke (result);
	}
}
