/*
 * Checks UserObject, Global and SEDate on their own, with no game running: per-volume storage,
 * month arithmetic and the date fallbacks.
 */
using System;
using Xunit;

namespace Tests {

	public class RulesTests {
		/// <summary>
		/// Volumes 1 to 12 keep separate counts and card flags, so card vol written to volume vol
		/// sets only that index. Volume 13 gives null cards and a count of 0. A lower level never
		/// replaces a higher one, and a fresh object has a fixed default last date.
		/// </summary>
		[Fact]
		public void UserObjectKeepsTicketsAndCardsPerVolumeAndOnlyRaisesLevels () {
			var user = new UserObject ();
			for (int vol = 1; vol <= 12; vol++) {
				user.SetLogin (vol, vol * 2);
				user.OnCardGetted (vol, vol);
			}
			for (int vol = 1; vol <= 12; vol++) {
				Assert.Equal (vol * 2, user.GetLogin (vol));
				bool[] cards = user.GetCardInfo (vol);
				Assert.True (cards [vol]);
				Assert.Single (Array.FindAll (cards, c => c));
			}
			Assert.Null (user.GetCardInfo (13));
			Assert.Equal (0, user.GetLogin (13));

			user.SetLevel (Global.OperatorType.Kakezan, 5);
			user.SetLevel (Global.OperatorType.Kakezan, 3);
			Assert.Equal (5, user.GetLevel (Global.OperatorType.Kakezan));
			Assert.Equal (0, user.GetLevel (Global.OperatorType.Warizan));
			Assert.Equal (new DateTime (2000, 1, 1), user.GetLastDate ());
		}

		/// <summary>
		/// Months are whole 30-day blocks plus one: 29 days gives 1, 30 gives 2, and 65 gives 65 /
		/// 30 = 2, plus 1 = 3.
		/// </summary>
		[Theory]
		[InlineData (0, 1)]
		[InlineData (29, 1)]
		[InlineData (30, 2)]
		[InlineData (65, 3)]
		public void GlobalCountsMonthsInThirtyDayBlocksFromTheStart (int days, int month) {
			var global = new Global ();
			var now = new DateTime (2026, 12, 13, 10, 0, 0);
			global.InitDate (now.AddDays (-days), now);
			Assert.Equal (month, global.GetMonth ());
		}

		/// <summary>
		/// Selected months past 12 fold back, so 14 gives 2 and 24 gives 12, matching (month − 1)
		/// mod 12 + 1.
		/// </summary>
		[Fact]
		public void GlobalFoldsTheSelectedMonthIntoAVolume () {
			var global = new Global ();
			global.selectMonth = 5;
			Assert.Equal (5, global.GetVolForSelectMonth ());
			global.selectMonth = 14;
			Assert.Equal (2, global.GetVolForSelectMonth ());
			global.selectMonth = 24;
			Assert.Equal (12, global.GetVolForSelectMonth ());
		}

		/// <summary>
		/// An unparsable start date falls back to today, while a null current date gives
		/// DateTime.MinValue instead.
		/// </summary>
		[Fact]
		public void SEDateFallsBackToTodayAndToTheMinimumOnBadDates () {
			var good = new SEDate { register_datetime = "2026-01-02 03:04:05", current_datetime = "2026-02-03 04:05:06" };
			Assert.Equal (new DateTime (2026, 1, 2, 3, 4, 5), good.GetStartDate ());
			Assert.Equal (new DateTime (2026, 2, 3, 4, 5, 6), good.GetNowDate ());
			var bad = new SEDate { register_datetime = "not a date", current_datetime = null };
			Assert.Equal (DateTime.Today, bad.GetStartDate ());
			Assert.Equal (DateTime.MinValue, bad.GetNowDate ());
		}
	}
}
