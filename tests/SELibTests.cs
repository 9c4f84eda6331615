/*
 * Exercises SELib and APITask against the harness backend. Each wrapper call is matched to the
 * path it requested, its parameters and the answer handed to its callback. Counting requests
 * before a step lets a test look only at what that step sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {

	public class SELibTests {
		/// <summary>
		/// Each callback stores its answer under the path it should hit. Comparing the sorted keys
		/// with the paths actually requested shows that each call made one request to its expected
		/// path, since ToDictionary would throw on a repeated path.
		/// </summary>
		[Fact]
		public void EachCallReachesTheBackendWithItsParametersAndHandsOnTheAnswer () {
			using (var game = new Game ()) {
				game.Do ("wait 3");
				SELib lib = SELib.Instance ();
				var answers = new Dictionary<string, IDictionary> ();
				Func<string, Action<IDictionary>> keep = name => json => answers [name] = json;
				int before = game.Backend.Requests.Count;
				Application.systemLanguage = SystemLanguage.Japanese;
				lib.RegistToken ("tok", keep ("users/token"));
				lib.PostPlayLog ("c1", "a1", null, keep ("log/play"), "x", "y");
				lib.ResouceVersion ("7", keep ("version/resource"));
				lib.TransactionStart ("t1", "p1", keep ("transactions/start"));
				lib.TransactionPurchased (false, "t1", "p1", "tok", keep ("transactions/purchased"));
				lib.SubscriptionStatus (keep ("subscription/status"));
				lib.SubscriptionRegister ("s1", true, false, "tok", keep ("subscription/register"));
				lib.AppLink (keep ("information/app"));
				lib.AppInfomation ("menu", keep ("handler"));
				lib.CrossPromo (keep ("infomation/crosspromo"));
				game.Do ("wait 0.1");

				var sent = game.Backend.Requests.Skip (before).ToDictionary (r => r.Path);
				Assert.Equal (answers.Keys.OrderBy (k => k), sent.Keys.OrderBy (k => k));
				// Every request except the token registration carries the current SEUID.
				Assert.All (sent.Values.Where (r => r.Path != "users/token"), r => Assert.Equal (SaveData.GetSEUID (), r.Params ["seuid"]));
				Assert.Equal ("POST", sent ["users/token"].Method);
				Assert.Equal ("tok", sent ["users/token"].Params ["token"]);
				Assert.Equal ("x", sent ["log/play"].Params ["extra_val_01"]);
				Assert.Equal ("y", sent ["log/play"].Params ["extra_val_02"]);
				// A null type argument leaves the key out entirely.
				Assert.False (sent ["log/play"].Params.ContainsKey ("type"));
				Assert.Equal ("7", sent ["version/resource"].Params ["version"]);
				Assert.Equal ("1.0.0", sent ["version/resource"].Params ["app_version"]);
				Assert.False (sent ["transactions/start"].Params.ContainsKey ("split_id"));
				Assert.Equal ("0", sent ["transactions/purchased"].Params ["restore"]);
				Assert.Equal ("POST", sent ["subscription/register"].Method);
				Assert.Equal ("1", sent ["subscription/register"].Params ["restore"]);
				Assert.Equal ("menu", sent ["handler"].Params ["location"]);
				Assert.Equal ("ja", sent ["infomation/crosspromo"].Params ["language"]);
				// The harness answers status true for every call except the purchase and the
				// subscription registration, which both come back false.
				foreach (var answer in answers)
					Assert.Equal (!answer.Key.StartsWith ("transactions/purchased") && answer.Key != "subscription/register", answer.Value ["status"]);

				// App-link jumps and store jumps are only logged, using the package, class and URL
				// taken from the nested link dictionary.
				lib.TransitionToAppLink (new Dictionary<string, object> { { "link", new Dictionary<string, object> {
					{ "url", "https://store.example/app" }, { "package_name", "pkg" }, { "class_name", "Main" } } } });
				lib.GoStoreAndroid ("pkg");
				Assert.Contains ("app link: goApp pkg Main https://store.example/app", Engine.Printed);
				Assert.Contains ("app link: goStore pkg", Engine.Printed);
			}
		}

		[Fact]
		public void PurchasedWithoutSeuidAnswersNullAtOnceAndOfflineCallsAnswerAnError () {
			using (var game = new Game ()) {
				// The answer starts as a non-null Hashtable, so the Null check proves the callback
				// ran at once with null before any SEUID existed.
				IDictionary answer = new Hashtable ();
				SELib.Instance ().TransactionPurchased (false, "t1", "p1", "tok", json => answer = json);
				Assert.Null (answer);

				game.Do ("wait 3");
				int before = game.Backend.Requests.Count;
				// Offline, the call answers with an error after a step and sends nothing to the
				// backend.
				Application.internetReachability = NetworkReachability.NotReachable;
				SELib.Instance ().SubscriptionStatus (json => answer = json);
				game.Do ("wait 0.1");
				Assert.Equal ("It is not connected to the Internet", answer ["error"]);
				Assert.Equal (before, game.Backend.Requests.Count);

				Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
				answer = null;
				// A URL ending in "?" with no parameters still posts to the bare path.
				UnityEngine.Object.FindObjectOfType<APITask> ().Post ("https://apps.kidsapi.example/users/token?", new Dictionary<string, string> (), json => answer = json);
				game.Do ("wait 0.1");
				Assert.Equal ("POST apps/users/token", game.Paths ().Last ());
				Assert.NotNull (answer);
			}
		}
	}
}
