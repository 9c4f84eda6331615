/*
 * Follows launch from the splash through registration, saved-object loading and the opening to the
 * menu, plus the two offline paths. Paths() lists each request as its method and path in order, so
 * tests compare whole sequences or only those after a recorded count.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

namespace Tests {

	public class StartUpTests {
		/// <summary>
		/// At 6.4 seconds the splash is still showing, at 6.6 the opening has loaded, and exactly
		/// one WebAPI and one SoundManager exist.
		/// </summary>
		[Fact]
		public void SplashLoadsTheOpeningAfterSixAndAHalfSeconds () {
			using (var game = new Game ()) {
				game.Do ("wait 6.4");
				Assert.Equal ("Splash", Engine.SceneName);
				game.Do ("wait 0.2");
				Assert.Equal ("Opening_Title", Engine.SceneName);
				Assert.Single (UnityEngine.Object.FindObjectsOfType<WebAPI> ());
				Assert.Single (UnityEngine.Object.FindObjectsOfType<SoundManager> ());
				Assert.Equal (0, Engine.ExceptionCount);
			}
		}

		/// <summary>
		/// A new user makes these seven requests in this order. Registration sends a device id, and
		/// the access log sends the new SEUID. No object exists yet, so the defaults are posted: 10
		/// tickets for volume 1, 1 for volume 2, month 1 and no subscription.
		/// </summary>
		[Fact]
		public void NewUserIsRegisteredAndGetsTenTicketsAndTheBinderPass () {
			using (var game = new Game ()) {
				game.Do ("wait 3");
				Assert.Equal (new[] { "GET apps/users/add/2", "GET apps/log/access", "GET apps/users/status/2",
					"GET userdata/users/status/2", "GET userdata/oauth2/token", "GET userdata/users/objects/__android__",
					"POST userdata/users/objects/__android__" }, game.Paths ());
				var requests = game.Backend.Requests;
				Assert.False (string.IsNullOrEmpty (requests [0].Params ["udid"]));
				string seuid = SaveData.GetSEUID ();
				Assert.Equal (seuid, requests [1].Params ["seuid"]);
				var key = Encoding.UTF8.GetBytes ("YOUR_STORE_SIGNING_KEY");
				// The token request is expected to carry the lowercase hex HMAC-SHA256 of the
				// SEUID.
				string signature = Convert.ToHexString (new HMACSHA256 (key).ComputeHash (Encoding.UTF8.GetBytes (seuid))).ToLowerInvariant ();
				Assert.Equal (signature, requests [4].Params ["signature"]);
				var saved = JsonUtility.FromJson<UserObject> (game.Backend.StoredObject (seuid));
				Assert.Equal (10, saved.login_1);
				Assert.Equal (1, saved.login_2);
				Assert.Equal (1, Global.GetInstance ().month);
				Assert.False (SaveData.IsSubscription ());
				Assert.Equal (0, Engine.ExceptionCount);
			}
		}

		/// <summary>
		/// Level, card and subscription state set in the first run come back after Restart. A known
		/// SEUID skips registration and the object post, but the access log is still sent.
		/// </summary>
		[Fact]
		public void ReturningUserGetsItsSavedObjectAndStatusBack () {
			using (var game = new Game ()) {
				game.Do ("wait 3");
				var webAPI = UnityEngine.Object.FindObjectOfType<WebAPI> ();
				webAPI.SetLevel (Global.OperatorType.Hikizan, 4);
				webAPI.OnCardGetted (2, 5);
				game.Do ("wait 0.1");
				game.Backend.SetSubscribed (SaveData.GetSEUID (), true);
				int before = game.Backend.Requests.Count;

				game.Restart ();
				game.Do ("wait 3");
				var after = game.Paths ().Skip (before).ToArray ();
				Assert.DoesNotContain ("GET apps/users/add/2", after);
				Assert.Contains ("GET apps/log/access", after);
				Assert.DoesNotContain ("POST userdata/users/objects/__android__", after);
				webAPI = UnityEngine.Object.FindObjectOfType<WebAPI> ();
				Assert.Equal (4, webAPI.GetLevel (Global.OperatorType.Hikizan));
				Assert.True (webAPI.GetCardInfo (2) [5]);
				Assert.Equal (10, webAPI.GetLogin (1));
				Assert.True (Global.GetInstance ().Subscription ());
			}
		}

		/// <summary>
		/// Cut1 shows by 6.6 seconds, Cut2 replaces it 3 seconds later, the title follows 2.5
		/// seconds after that, and the menu loads 5 seconds on.
		/// </summary>
		[Fact]
		public void OpeningPlaysBothCutsThenLoadsTheMenu () {
			using (var game = new Game ()) {
				game.Do ("wait 6.6");
				Assert.Contains ("audio: play Sounds/opening", Engine.Printed);
				Assert.Contains ("  Cut1\n", game.Do ("show"));
				game.Do ("wait 3");
				string shown = game.Do ("show");
				Assert.DoesNotContain ("Cut1", shown);
				Assert.Contains ("  Cut2\n", shown);
				game.Do ("wait 2.5");
				Assert.Contains ("Title [title]", game.Do ("show"));
				game.Do ("wait 5");
				Assert.Equal ("Menu", Engine.SceneName);
				Assert.Equal (0, Engine.ExceptionCount);
			}
		}

		[Fact]
		public void ABackendLostBeforeTheTokenLeavesTheObjectUnaskedAndTheOpeningAsksToCheckTheConnection () {
			using (var game = new Game ()) {
				// Steps one at a time until the user-data status request goes out, so the backend
				// stops before the token request. The objects request is then never made, and the
				// opening shows the connection dialog without any exception.
				while (!game.Paths ().Contains ("GET userdata/users/status/2"))
					Engine.Step ();
				game.Backend.Stop ();
				game.Do ("wait 20");
				Assert.Equal (0, Engine.ExceptionCount);
				Assert.DoesNotContain ("GET userdata/users/objects/__android__", game.Paths ());
				Assert.True (DialogManager.Instance.IsOpen);
			}
		}

		/// <summary>
		/// With no backend at all, the opening is still up at 18 seconds with no dialog, and the
		/// connection dialog is open by 20; answering no quits.
		/// </summary>
		[Fact]
		public void OpeningWithTheBackendUnreachableAsksToCheckTheConnectionAndQuits () {
			using (var game = new Game (reachable: false)) {
				game.Do ("wait 18");
				Assert.Equal ("Opening_Title", Engine.SceneName);
				Assert.False (DialogManager.Instance.IsOpen);
				game.Do ("wait 2");
				Assert.True (DialogManager.Instance.IsOpen);
				Assert.Contains (Engine.Printed, line => line.StartsWith ("dialog: インターネットの接続を確認してください。"));
				game.Do ("dialog no");
				Assert.True (Engine.QuitRequested);
			}
		}
	}
}
