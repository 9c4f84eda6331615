// The start: it does the host's part. It starts a stand-in backend when GAME_BACKEND names none,
// keeps the player prefs in GAME_PREFS (player.prefs by default), loads the first scene and turns
// typed commands, one a line, into frames and touches.
using System;
using UnityEngine;

namespace Example {

	public class Program {
		public static void Main (string[] args) {
			Backend.Server backend = null;
			if (string.IsNullOrEmpty (Environment.GetEnvironmentVariable ("GAME_BACKEND"))) {
				backend = new Backend.Server { Log = Console.Out };
				Environment.SetEnvironmentVariable ("GAME_BACKEND", backend.Start ());
			}
			PlayerPrefs.FilePath = Environment.GetEnvironmentVariable ("GAME_PREFS") ?? "player.prefs";
			var player = new Player ();
			player.Start ();
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
				if (line.Trim () == "quit")
					break;
				string answer = player.Execute (line);
				if (answer.Length > 0)
					Console.Write (answer);
			}
			backend?.Stop ();
		}
	}
}
