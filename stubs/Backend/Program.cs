// Stand-in for the game's servers as a program of its own: serves the stand-in backend until stdin closes or Ctrl+C.
using System;
using System.Threading;

namespace Backend {
	public class Program {
		public static void Main (string[] args) {
			int port = args.Length > 0 ? int.Parse (args[0]) : 5080;
			var server = new Server { Log = Console.Out };
			Console.WriteLine (server.Start (port));
			var done = new ManualResetEventSlim ();
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set (); };
			var reader = new Thread (() => {
				try { while (Console.In.ReadLine () != null) { } } catch (Exception) { }
				done.Set ();
			}) { IsBackground = true };
			reader.Start ();
			done.Wait ();
			server.Stop ();
		}
	}
}
