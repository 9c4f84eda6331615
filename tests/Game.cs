using System;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests {

	/// <summary>A run of the game through the example's player, against its own stand-in backend.</summary>
	public class Game : IDisposable {
		public Backend.Server Backend = new Backend.Server ();
		public Player Player = new Player ();

		public Game (bool reachable = true) {
			string address = Backend.Start ();
			if (!reachable)
				Backend.Stop ();
			Environment.SetEnvironmentVariable ("GAME_BACKEND", address);
			PlayerPrefs.FilePath = null;
			Restart ();
		}

		/// <summary>Starts the player again, as a new launch on the same device: the prefs stay.</summary>
		public void Restart () {
			foreach (var (type, field) in new[] { (typeof(Global), "instance"), (typeof(SELib), "self") })
				type.GetField (field, BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
			DialogManager.Instance = new DialogManager ();
			Player.Start ();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		public string Do (params string[] commands) {
			return string.Concat (commands.Select (Player.Execute));
		}

		public string[] Paths () {
			return Backend.Requests.Select (r => r.Method + " " + r.Host.Split ('.') [0] + "/" + r.Path).ToArray ();
		}

		public void Dispose () {
			Backend.Stop ();
			Environment.SetEnvironmentVariable ("GAME_BACKEND", null);
		}
	}
}
