/*
 * Drives the menu scene end to end through the Game harness. Each test starts a fresh game and
 * feeds it scripted steps such as wait, hold, tap, drag and show. It then checks the printed scene
 * text, the log in Engine.Printed, the loaded scene and the user object the backend stored. Ticket
 * counts per volume are set through WebAPI and read back from the saved UserObject JSON, so many
 * tests set a count, act, then read the save. Two tests call a private manager method and a light
 * component directly to pin the bar snapping and alpha arithmetic with exact numbers.
 */
using System;
using System.Linq;
using System.Reflection;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {

	public class MenuTests {
		/// <summary>From the launch to the menu, opened and lit.</summary>
		const string ToMenu = "wait 21";

		/// <summary>
		/// Looked up on every access rather than kept, so after game.Restart it reaches whichever
		/// WebAPI the scene then holds.
		/// </summary>
		internal static WebAPI Api {
			get { return UnityEngine.Object.FindObjectOfType<WebAPI> (); }
		}

		/// <summary>
		/// The 0.1 second wait lets a save started by the previous step reach the backend before
		/// the stored JSON for the current SEUID is parsed.
		/// </summary>
		internal static UserObject Saved (Game game) {
			game.Do ("wait 0.1");
			return JsonUtility.FromJson<UserObject> (game.Backend.StoredObject (SaveData.GetSEUID ()));
		}

		/// <summary>
		/// The launch clock becomes last_date in month/day/year form, and a new user sits at month
		/// 1 with 10 tickets for volume 1 and no reminder scheduled. SE05 and SE04 play only once
		/// the light comes on, between 15.6 and 21 seconds.
		/// </summary>
		[Fact]
		public void MenuOpeningLightsTheMachineTurnsOnTheScreenAndSendsTheLastDate () {
			using (var game = new Game ()) {
				game.Backend.Clock = new DateTime (2026, 3, 10, 10, 0, 0);
				game.Do ("wait 15.6");
				Assert.Equal ("Menu", Engine.SceneName);
				Assert.Contains ("audio: play Sounds/menu", Engine.Printed);
				Assert.DoesNotContain ("audio: effect Sounds/SE05", Engine.Printed);
				string shown = game.Do ("wait 5.4", "show");
				Assert.Contains ("OnLight [light_on]\n", shown);
				Assert.Contains ("ScreenTile [screen_tile] offset", shown);
				Assert.DoesNotContain ("LoginBounus", shown);
				Assert.Contains ("audio: effect Sounds/SE05", Engine.Printed);
				Assert.Contains ("audio: effect Sounds/SE04", Engine.Printed);
				Assert.Equal (1, Global.GetInstance ().GetMonth ());
				UserObject saved = Saved (game);
				Assert.Equal ("03/10/2026", saved.last_date);
				Assert.Equal (10, saved.login_1);
				Assert.Empty (AndroidNotifications.Scheduled);
				Assert.Equal (0, Engine.ExceptionCount);
			}
		}

		/// <summary>
		/// A zero-length hold only taps the button. A 0.5 second hold selects the operator, lists
		/// explanations up to KaisetsuAdd3 and one month entry for month 1, and leaves KukuButton
		/// blank for addition. Selecting multiplication deselects addition, swaps the problem list
		/// and shows the times-table button off.
		/// </summary>
		[Fact]
		public void HoldingAnOperatorSelectsItAndShowsItsListsUpToTheMonth () {
			using (var game = new Game ()) {
				game.Do (ToMenu, "hold AddButton 0");
				string shown = game.Do ("show");
				Assert.Contains ("AddButton [button_add] (tap)", shown);
				Assert.DoesNotContain ("MondaiAdd", shown);

				shown = game.Do ("hold AddButton 0.5", "show");
				Assert.Contains ("AddButton [button_add_selected]", shown);
				Assert.Contains ("KaisetsuAdd3 [kaisetsu_add_3] (click)", shown);
				Assert.Contains ("Month1 [month_1] (click)", shown);
				Assert.DoesNotContain ("Month2", shown);
				Assert.Contains ("KukuButton [none]", shown);
				Assert.DoesNotContain ("Info", shown);

				shown = game.Do ("hold MulButton 0.5", "show");
				Assert.Contains ("AddButton [button_add] (tap)", shown);
				Assert.Contains ("MulButton [button_mul_selected]", shown);
				Assert.Contains ("MondaiMul", shown);
				Assert.DoesNotContain ("MondaiAdd", shown);
				Assert.Contains ("KukuButton [kuku_button_off]", shown);
				Assert.Contains ("audio: effect Sounds/SE01", Engine.Printed);
			}
		}

		/// <summary>
		/// MondaiAdd lands on 0.45, the 5/11 ≈ 0.4545 stop from the snapping test below, and
		/// KaisetsuAdd on its middle stop 0.50. The light drag leaves black at 0.45 and off at
		/// 0.30, which both fit a power of 0.35 under the rows of the SetLightPower test, with the
		/// on light fully out.
		/// </summary>
		[Fact]
		public void BookBarsSnapTheirListsAndTheLightBarDimsTheLight () {
			using (var game = new Game ()) {
				string shown = game.Do (ToMenu, "hold AddButton 0.5", "drag MondaiBar -3.5 -1.5", "drag KaisetsuBar -7.8 -1.3", "drag LightBar 6.5 1", "show");
				Assert.Contains ("MondaiAdd scroll 0.45", shown);
				Assert.Contains ("KaisetsuAdd scroll 0.50", shown);
				Assert.Contains ("Black [light_black alpha 0.45]", shown);
				Assert.Contains ("OnLight [light_on alpha 0.00]", shown);
				Assert.Contains ("OffLight [light_off alpha 0.30]", shown);
			}
		}

		/// <summary>
		/// Saving level 2 for addition lights entries up to Level3 and dims Level4, so the book
		/// shows one level past the saved one. The book is not yet drawn 0.2 seconds after the
		/// click but is by 0.3, and seed reads 1 after opening month 1. Tapping a dim level then
		/// closing returns to the list with no ticket dialog active.
		/// </summary>
		[Fact]
		public void AMonthOpensTheBookWithLevelsUpToTheSavedOneAndCloseCancels () {
			using (var game = new Game ()) {
				game.Do ("wait 3");
				Api.SetLevel (Global.OperatorType.Tashizan, 2);
				string shown = game.Do (ToMenu, "hold AddButton 0.5", "click Month1", "wait 0.2", "show");
				Assert.DoesNotContain ("Book", shown);
				Assert.DoesNotContain ("MondaiAdd", shown);
				shown = game.Do ("wait 0.1", "show");
				Assert.Contains ("Level3 [level_3_on]", shown);
				Assert.Contains ("Level4 [level_4_off]", shown);
				Assert.Equal (1, Global.GetInstance ().seed);

				shown = game.Do ("tap Level4", "tap BookClose", "show");
				Assert.DoesNotContain ("Book", shown);
				Assert.Contains ("MondaiAdd", shown);
				Assert.False (UnityEngine.Object.FindObjectOfType<MainMenuManager> ().useTicketDialog.gameObject.activeSelf);
			}
		}

		/// <summary>
		/// With 10 tickets the dialog shows that count. Use lowers the saved count for volume 1 to
		/// 9, and 1.2 seconds later Battle is loaded with level 1 selected.
		/// </summary>
		[Fact]
		public void UsingATicketSpendsItOnTheBackendAndGoesToTheBattle () {
			using (var game = new Game ()) {
				string shown = game.Do (ToMenu, "hold AddButton 0.5", "click Month1", "wait 0.3", "tap Level1", "show");
				Assert.Contains ("UseTicketDialog", shown);
				Assert.Contains ("Number \"10\"", shown);
				game.Do ("click Use");
				Assert.Equal (9, Saved (game).login_1);
				game.Do ("wait 1.2");
				Assert.Equal ("Battle", Engine.SceneName);
				Assert.Equal (1, Global.GetInstance ().selectLevel);
				Assert.Contains ("audio: effect Sounds/SE03", Engine.Printed);
			}
		}

		/// <summary>
		/// Four branches run in turn. With zero tickets, NoTicketDialog opens instead of the use
		/// dialog. Offline, Use closes the dialog, spends nothing and stays on Menu. Online, an
		/// explanation entry loads the scene of its own name. A subscriber then reaches Battle
		/// while the saved count stays at 1, the value left after the online explanation spent one
		/// of two.
		/// </summary>
		[Fact]
		public void TicketBranchesNoTicketOfflineExplanationAndSubscriber () {
			using (var game = new Game ()) {
				game.Do (ToMenu, "hold AddButton 0.5");
				Api.SetLogin (1, 0);
				string shown = game.Do ("click KaisetsuAdd2", "show");
				Assert.Contains ("NoTicketDialog", shown);
				Assert.DoesNotContain ("UseTicketDialog", shown);

				Api.SetLogin (1, 2);
				Application.internetReachability = NetworkReachability.NotReachable;
				shown = game.Do ("click Close", "click KaisetsuAdd2", "click Use", "wait 1.2", "show");
				Assert.DoesNotContain ("Dialog", shown);
				Assert.Equal (2, Api.GetLogin (1));
				Assert.Equal ("Menu", Engine.SceneName);

				Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
				game.Do ("click KaisetsuAdd2", "click Use", "wait 1.2");
				Assert.Equal ("KaisetsuAdd2", Engine.SceneName);

				game.Backend.SetSubscribed (SaveData.GetSEUID (), true);
				game.Restart ();
				game.Do (ToMenu, "hold AddButton 0.5", "click Month1", "wait 0.3", "tap Level1", "wait 1.2");
				Assert.Equal ("Battle", Engine.SceneName);
				Assert.Equal (1, Saved (game).login_1);
			}
		}

		/// <summary>
		/// A 1 second hold does nothing. Past three seconds, the billing harness logs a purchase
		/// that does not complete and the dialog closes. Holding Restore likewise sets isRestore,
		/// after which the log holds two inventory queries and no subscription is active.
		/// </summary>
		[Fact]
		public void HoldingPurchaseOrRestoreOverThreeSecondsReachesTheBillingWhichAnswersUnpaid () {
			using (var game = new Game ()) {
				game.Do (ToMenu, "hold AddButton 0.5", "click Month1", "wait 0.3", "tap Level1", "hold Purchase 1");
				Assert.DoesNotContain (Engine.Printed, line => line.StartsWith ("billing: purchase"));
				Assert.Contains ("UseTicketDialog", game.Do ("show"));

				game.Do ("hold Purchase 3.2");
				Assert.Contains ("billing: purchase sujiasobidora_subscription_month_1 for " + SaveData.GetSEUID () + " -> not completed", Engine.Printed);
				Assert.DoesNotContain ("UseTicketDialog", game.Do ("show"));

				game.Do ("tap Level1", "hold Restore 3.2");
				Assert.True (PurchaseAPI.GetInstance ().isRestore);
				Assert.Equal (2, Engine.Printed.Count (line => line.StartsWith ("billing: query inventory")));
				Assert.False (Global.GetInstance ().Subscription ());
			}
		}

		/// <summary>
		/// With addition selected, the times-table button does nothing. Under multiplication the
		/// table opens on 1, going left from 1 wraps to 9, and two rights from 9 wrap through 1 to
		/// 2. Closing it brings both multiplication lists back.
		/// </summary>
		[Fact]
		public void TheTimesTableOpensAtTheOnesWrapsAndCloses () {
			using (var game = new Game ()) {
				string shown = game.Do (ToMenu, "hold AddButton 0.5", "tap KukuButton", "show");
				Assert.DoesNotContain ("Kuku [", shown);
				shown = game.Do ("hold MulButton 0.5", "tap KukuButton", "show");
				Assert.Contains ("Kuku [kuku_1]", shown);
				Assert.DoesNotContain ("MondaiMul", shown);
				Assert.Contains ("Kuku [kuku_9]", game.Do ("tap KukuLeft", "show"));
				Assert.Contains ("Kuku [kuku_2]", game.Do ("tap KukuRight", "tap KukuRight", "show"));
				shown = game.Do ("tap KukuClose", "show");
				Assert.DoesNotContain ("Kuku [", shown);
				Assert.Contains ("MondaiMul", shown);
				Assert.Contains ("KaisetsuMul", shown);
			}
		}

		/// <summary>
		/// Volume 2's count gates the side bar: at zero it opens NoBinderDialog and stays on Menu,
		/// and at one it loads Incentive and plays SE02.
		/// </summary>
		[Fact]
		public void TheSideBarGoesToTheBinderOrShowsTheNoBinderDialog () {
			using (var game = new Game ()) {
				game.Do (ToMenu);
				Api.SetLogin (2, 0);
				Assert.Contains ("NoBinderDialog", game.Do ("tap SideBar", "wait 1.2", "show"));
				Assert.Equal ("Menu", Engine.SceneName);
				Api.SetLogin (2, 1);
				game.Do ("click Close", "tap SideBar", "wait 1.2");
				Assert.Equal ("Incentive", Engine.SceneName);
				Assert.Contains ("audio: effect Sounds/SE02", Engine.Printed);
			}
		}

		/// <summary>
		/// The quit prompt is a native dialog, logged with its text and choices, and only the yes
		/// answer sets QuitRequested.
		/// </summary>
		[Fact]
		public void EscapeAsksToQuitAndYesQuits () {
			using (var game = new Game ()) {
				game.Do (ToMenu, "key escape");
				Assert.Contains ("dialog: アプリを終了しますか? [はい / いいえ]", Engine.Printed);
				game.Do ("dialog no");
				Assert.False (Engine.QuitRequested);
				game.Do ("key escape", "dialog yes");
				Assert.True (Engine.QuitRequested);
			}
		}

		/// <summary>
		/// While a book, a ticket dialog or the times table is open, each escape press closes just
		/// that layer and never opens the quit prompt.
		/// </summary>
		[Fact]
		public void EscapeClosesAnOpenBookDialogOrTableInsteadOfAsking () {
			using (var game = new Game ()) {
				game.Do (ToMenu, "hold MulButton 0.5", "click Month1", "wait 0.3", "key escape");
				Assert.DoesNotContain ("Book", game.Do ("show"));
				game.Do ("click Month1", "wait 0.3", "tap Level1", "key escape");
				Assert.DoesNotContain ("UseTicketDialog", game.Do ("show"));
				game.Do ("tap BookClose", "tap KukuButton", "key escape");
				Assert.DoesNotContain ("Kuku [", game.Do ("show"));
				Assert.False (DialogManager.Instance.IsOpen);
				Assert.DoesNotContain (Engine.Printed, line => line.StartsWith ("dialog:"));
			}
		}

		/// <summary>
		/// The support page opens only after a hold of over three seconds, and its query carries
		/// the SEUID, the app version and the device name.
		/// </summary>
		[Fact]
		public void HoldingSupportOverThreeSecondsOpensTheSupportPage () {
			using (var game = new Game ()) {
				game.Do (ToMenu, "hold Support 1");
				Assert.DoesNotContain (Engine.Printed, line => line.StartsWith ("application: open"));
				game.Do ("hold Support 3.2");
				Assert.Contains ("application: open http://support.example/app/android?seuid=" + SaveData.GetSEUID ()
					+ "&app_version=1.0.0&device_name=Stand-in device", Engine.Printed);
			}
		}

		/// <summary>
		/// Setting volume 1 to zero before the menu loads gives exactly one local notification, id
		/// 1, scheduled 24 hours out.
		/// </summary>
		[Fact]
		public void ANonSubscriberWithNoTicketGetsAReminderForTomorrow () {
			using (var game = new Game ()) {
				game.Do ("wait 3");
				Api.SetLogin (1, 0);
				game.Do ("wait 15");
				Assert.Equal ("Menu", Engine.SceneName);
				Notification reminder = Assert.Single (AndroidNotifications.Scheduled);
				Assert.Equal (TimeSpan.FromHours (24), reminder.delay);
				Assert.Equal (1, reminder.id);
			}
		}

		/// <summary>
		/// Ten wrong answers and an 18.1 second wait reach the result screen, and tapping it
		/// returns to Menu. The book reopens with level 1 lit, multiplication stays selected, and
		/// the mondai bar keeps 0.45 while the kaisetsu bar reads 0.00 after this drag.
		/// </summary>
		[Fact]
		public void ComingBackFromABattleRestoresTheOperatorListsAndTheBook () {
			using (var game = new Game ()) {
				game.Do (ToMenu, "hold MulButton 0.5", "drag MondaiBar -3.5 -1.5", "drag KaisetsuBar -7.8 -2.2",
					"click Month1", "wait 0.3", "tap Level1", "click Use", "wait 1.2");
				for (int i = 0; i < 10; i++)
					BattleTests.Answer (game, false);
				game.Do ("wait 18.1", "tap BattleResult(Clone)", "wait 1.2");
				Assert.Equal ("Menu", Engine.SceneName);
				string shown = game.Do ("wait 0.5", "show");
				Assert.Contains ("Level1 [level_1_on]", shown);
				Assert.Contains ("KukuButton [kuku_button_off]", shown);
				shown = game.Do ("tap BookClose", "show");
				Assert.Contains ("MondaiMul scroll 0.45", shown);
				Assert.Contains ("KaisetsuMul scroll 0.00", shown);
				Assert.Equal (Global.OperatorType.Kakezan, Global.GetInstance ().selectOperator);
			}
		}

		/// <summary>
		/// A same-day restart leaves the count at 0 and login_2 at 1. Forty days later, the count
		/// is back to 1, login_2 is 0 and the month is 2 (40 / 30 = 1, plus 1). At 448 days, 30-day
		/// blocks would give 15, but the month is expected to stop at 12.
		/// </summary>
		[Fact]
		public void LoginBounusCountsMonthsToTodayAndGivesOneTicketBackOnALaterDay () {
			using (var game = new Game ()) {
				game.Backend.Clock = new DateTime (2026, 3, 10, 10, 0, 0);
				game.Do (ToMenu);
				Api.SetLogin (1, 0);
				Api.SendObject ();
				game.Do ("wait 0.1");

				game.Restart ();
				game.Do (ToMenu);
				UserObject saved = Saved (game);
				Assert.Equal (0, saved.login_1);
				Assert.Equal (1, saved.login_2);
				Assert.Equal (1, Global.GetInstance ().GetMonth ());

				game.Backend.Clock = new DateTime (2026, 4, 19, 9, 0, 0);
				game.Restart ();
				game.Do (ToMenu);
				saved = Saved (game);
				Assert.Equal (1, saved.login_1);
				Assert.Equal (0, saved.login_2);
				Assert.Equal ("04/19/2026", saved.last_date);
				Assert.Equal (2, Global.GetInstance ().GetMonth ());

				game.Backend.Clock = new DateTime (2027, 6, 1, 9, 0, 0);
				game.Restart ();
				game.Do (ToMenu);
				Assert.Equal (12, Global.GetInstance ().GetMonth ());
				Assert.Equal (1, Saved (game).login_1);
			}
		}

		[Fact]
		public void BarStopPositionSnapsToTheNearestEntryAndGivesZeroHalfWayOrOutside () {
			using (var game = new Game ()) {
				game.Do (ToMenu);
				var manager = UnityEngine.Object.FindObjectOfType<MainMenuManager> ();
				// BarStopPosition is private, so it is invoked by reflection on the live manager,
				// after both lists are set active.
				MethodInfo stop = typeof(MainMenuManager).GetMethod ("BarStopPosition", BindingFlags.Instance | BindingFlags.NonPublic);
				Func<ScrollRect, float, float> at = (sr, p) => (float)stop.Invoke (manager, new object[] { sr, p });
				manager.kaisetsuAdd.gameObject.SetActive (true);
				manager.mondaiAdd.gameObject.SetActive (true);
				// KaisetsuAdd stops sit at halves: 0.6 gives 0.5, 0.8 gives 1 and 0.1 gives 0.
				// Exactly halfway at 0.25 gives 0, as does 1.3 outside the range. MondaiAdd stops
				// are elevenths: 0.47 × 11 = 5.17 gives 5/11, while 0.5 × 11 = 5.5 is halfway and
				// gives 0.
				Assert.Equal (0.5f, at (manager.kaisetsuAdd, 0.6f));
				Assert.Equal (1f, at (manager.kaisetsuAdd, 0.8f), 4);
				Assert.Equal (0f, at (manager.kaisetsuAdd, 0.1f));
				Assert.Equal (0f, at (manager.kaisetsuAdd, 0.25f));
				Assert.Equal (0f, at (manager.kaisetsuAdd, 1.3f));
				Assert.Equal (5f / 11f, at (manager.mondaiAdd, 0.47f), 4);
				Assert.Equal (0f, at (manager.mondaiAdd, 0.5f));
			}
		}

		[Fact]
		public void SetLightPowerMapsThePowerToTheThreeAlphas () {
			using (var game = new Game ()) {
				game.Do (ToMenu);
				MenuLight light = UnityEngine.Object.FindObjectOfType<MenuLight> ();
				// Each row is power, black, on and off alpha. Black equals 0.8 minus the power in
				// every row and is expected unclamped at −0.2 at full power; off is 0 from half
				// power up.
				foreach (var (p, black, on, off) in new[] { (0.75f, 0.05f, 0.5f, 0f), (0.25f, 0.55f, 0f, 0.5f), (1f, -0.2f, 0.8f, 0f), (0f, 0.8f, 0f, 1f) }) {
					light.SetLightPower (p);
					Assert.Equal (black, light.black.color.a, 4);
					Assert.Equal (on, light.onLight.color.a, 4);
					Assert.Equal (off, light.offLight.color.a, 4);
				}
			}
		}
	}
}
