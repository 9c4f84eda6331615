/*
 * Checks the card binder reached from the menu's side bar: which binders show for the month, which
 * cards a page shows and in which slot, the big-card view and the return to the menu, plus the
 * content paths WWWFileLoader builds. Cards are recorded through the scene's WebAPI before the
 * menu wait, and the pages then show those records with images from the content server, whose
 * requests Game.Paths lists.
 */
using UnityEngine;
using Xunit;

namespace Tests {

	public class BinderTests {
		/// <summary>
		/// Looked up on every use rather than kept, so it finds the WebAPI of the current scene.
		/// </summary>
		static WebAPI Api {
			get { return Object.FindObjectOfType<WebAPI> (); }
		}

		[Fact]
		public void TheBinderShowsTheCollectedCardsTurnsPagesShowsACardBigAndGoesBackToTheMenu () {
			using (var game = new Game ()) {
				game.Do ("wait 3");
				// Indices count from zero and files from one: index 7 shows as card_008, index 30
				// as card_031.
				Api.OnCardGetted (1, 7);
				Api.OnCardGetted (1, 30);
				game.Do ("wait 21");
				// With month 2, Binder2 shows and Binder3 does not.
				Global.GetInstance ().SetMonth (2);
				string shown = game.Do ("tap SideBar", "wait 1.2", "show");
				Assert.Equal ("Incentive", Engine.SceneName);
				Assert.Contains ("audio: play Sounds/calender", Engine.Printed);
				Assert.Contains ("Binder2 [vol2/binder.png] (click)", shown);
				Assert.DoesNotContain ("Binder3", shown);

				shown = game.Do ("click Binder1", "show");
				Assert.Contains ("Tab2 [vol1/tab_2.png] (tap)", shown);
				Assert.Contains ("PageNumber [1]\n    VolNumber [vol1/number.png]\n    Title [vol1/title_2.png]", shown);
				// Page 1 holds indices 6 to 11 in slots Card1 to Card6, so index 7 sits in Card2
				// and Card1 stays empty.
				Assert.Contains ("Card2 (tap)\n      Front [vol1/card/card_008.png]\n      Back [vol1/card/card_008r.png]", shown);
				Assert.DoesNotContain ("Card1", shown);
				Assert.DoesNotContain ("Binder1", shown);

				shown = game.Do ("tap Card2", "wait 0.5", "show");
				Assert.Contains ("BigCard(Clone) (tap)\n  Front [vol1/card/card_008.png]", shown);
				Assert.Contains ("Black [black alpha 0.50] (tap)", shown);
				Assert.DoesNotContain ("Kira", shown);
				game.Do ("tap BigCard(Clone)");
				// A tap on the big card plays its back animation.
				Assert.Equal ("card_show_back", GameObject.Find ("BigCard(Clone)").GetComponent<Animator> ().currentState);
				shown = game.Do ("tap Black", "wait 0.6", "show");
				Assert.DoesNotContain ("BigCard", shown);
				Assert.Contains ("Black [black alpha 0.00]\n", shown);

				// Tabs run one ahead of page numbers: Tab6 opens page 5, whose first slot holds
				// index 30, the one card that shows Kira.
				shown = game.Do ("tap Tab6", "wait 0.1", "tap Card1", "show");
				Assert.Contains ("PageNumber [5]", shown);
				Assert.Contains ("Front [vol1/card/card_031.png]", shown);
				Assert.Contains ("  Kira\n", shown);
				Assert.Contains ("audio: effect Sounds/SE22", Engine.Printed);

				shown = game.Do ("tap Black", "tap BinderClose", "show");
				Assert.Contains ("Binder1 [vol1/binder.png] (click)", shown);
				Assert.DoesNotContain ("BinderManager", shown);
				// The escape key leaves the binder scene for the menu.
				game.Do ("key escape", "wait 1.2");
				Assert.Equal ("Menu", Engine.SceneName);
				Assert.Equal (0, Engine.ExceptionCount);
			}
		}

		[Fact]
		public void APageShowsItsSixCardsAndTheStoreBuildNumbersPagesFromTheSecondWithTheFirstTabHidden () {
			using (var game = new Game ()) {
				game.Do ("wait 3");
				// Indices 5 and 12 lie just outside page 1's range of 6 to 11, so only 6 and 11
				// show there, in Card1 and Card6, and 12 comes first on page 2.
				foreach (int index in new[] { 5, 6, 11, 12 })
					Api.OnCardGetted (1, index);
				string shown = game.Do ("wait 21", "tap SideBar", "wait 1.2", "click Binder1", "show");
				Assert.Contains ("PageNumber [1]", shown);
				Assert.Contains ("Card1 (tap)\n      Front [vol1/card/card_007.png]", shown);
				Assert.Contains ("Card6 (tap)\n      Front [vol1/card/card_012.png]", shown);
				Assert.DoesNotContain ("card_006", shown);
				Assert.DoesNotContain ("card_013", shown);
				Assert.DoesNotContain ("Tab1", shown);

				shown = game.Do ("tap Tab3", "wait 0.1", "show");
				Assert.Contains ("PageNumber [2]", shown);
				Assert.Contains ("Card1 (tap)\n      Front [vol1/card/card_013.png]", shown);
				Assert.DoesNotContain ("Card2", shown);
				Assert.DoesNotContain ("Tab1", shown);
				// The back image is fetched from the content host when its page opens.
				Assert.Contains ("GET contents/numbergame/vol1/card/card_013r.png", game.Paths ());
			}
		}

		[Fact]
		public void TheContentUrlsNumberCardsFromOneAndMarkBacksAndOffTabs () {
			Assert.Equal ("vol1/card/card_001.png", WWWFileLoader.GetCardUrl (1, 0, false));
			Assert.Equal ("vol12/card/card_036r.png", WWWFileLoader.GetCardUrl (12, 35, true));
			Assert.Equal ("vol3/tab_2.png", WWWFileLoader.GetBinderTabUrl (3, 2, true));
			Assert.Equal ("vol3/tab_2_off.png", WWWFileLoader.GetBinderTabUrl (3, 2, false));
			Assert.Equal ("vol3/title_4.png", WWWFileLoader.GetBinderTitleUrl (3, 4));
			Assert.Equal ("vol10/number.png", WWWFileLoader.GetBinderNumberUrl (10));
			Assert.Equal ("vol10/binder.png", WWWFileLoader.GetBinderUrl (10));
		}
	}
}
