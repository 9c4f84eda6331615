/*
 * Drives whole battles through the Game runner's text commands and checks the scene dump that
 * `show` returns, the audio lines in Engine.Printed and the saved player data. It also tests the
 * problem generator, the answer-button numbers, the enemy hit counts and the cut-in scroll
 * directly. Under and Read pull a NumberSprite's value out of the indented `show` text, and Answer
 * builds on them to read the current problem and tap a card. Each scene test begins with ToBattle,
 * and the lengths of the waits decide what state each assertion sees.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests {

	public class BattleTests {
		/// <summary>
		/// From launch: waits 21 seconds, holds the addition button, picks month one, taps level
		/// one, uses it and waits for the battle scene.
		/// </summary>
		static readonly string[] ToBattle = { "wait 21", "hold AddButton 0.5", "click Month1", "wait 0.3", "tap Level1", "click Use", "wait 1.2" };
		/// <summary>
		/// The four answer cards, in the order Answer tries them.
		/// </summary>
		static readonly string[] Cards = { "Nobita", "Shizuka", "Jaian", "Suneo" };

		/// <summary>
		/// Counts only leading spaces, which give a line's depth in `show`'s tree.
		/// </summary>
		static int Indent (string line) {
			return line.Length - line.TrimStart (' ').Length;
		}

		/// <summary>The lines `show` prints under the first object called `name`.</summary>
		static string Under (string shown, string name) {
			string[] lines = shown.Split ('\n');
			// The name must follow the indent and end at a word boundary, so "Row2" does not match
			// "Row20"; the name must be present, since with no match `at` is -1 and lines[at]
			// throws.
			int at = Array.FindIndex (lines, l => Regex.IsMatch (l, @"^ *" + Regex.Escape (name) + @"\b"));
			// Takes the following lines only while they are indented deeper than the match,
			// stopping at the first sibling or parent.
			return string.Join ("\n", lines.Skip (at + 1).TakeWhile (l => Indent (l) > Indent (lines [at])));
		}

		/// <summary>The number a NumberSprite shows: its digit sprites in `show`.</summary>
		static int Read (string shown, string name) {
			// Joins the first digit after each '[' in order: children "N1 [4" and "N2 [2" give 42,
			// while a line like "Nobita [card_nobita]" adds nothing because a letter follows the
			// bracket. With no digits the string is empty and int.Parse throws.
			return int.Parse (string.Concat (Regex.Matches (Under (shown, name), @"\[(\d)").Select (m => m.Groups [1].Value)));
		}

		/// <summary>Waits for the cards, reads the problem and the cards from `show`, taps the right card or a wrong one; gives the number tapped.</summary>
		internal static int Answer (Game game, bool right) {
			string shown = game.Do ("show");
			// Polls in half-second steps, up to 60 times (30 seconds), until the first card shows
			// as tappable; if it never does, the last dump is read anyway.
			for (int i = 0; i < 60 && !shown.Contains ("Nobita [card_nobita] (tap)"); i++)
				shown = game.Do ("wait 0.5", "show");
			int l = Read (shown, "Left"), r = Read (shown, "Right");
			// The operator sprite's name after "op_" picks the arithmetic; anything other than
			// add, sub or mul falls to integer division.
			string op = Regex.Match (shown, @"Operator \[op_(\w+)").Groups [1].Value;
			int answer = op == "add" ? l + r : op == "sub" ? l - r : op == "mul" ? l * r : l / r;
			// With right true, this picks the first card whose number equals the answer, otherwise
			// the first that differs; First throws if no card qualifies.
			string card = Cards.First (c => (Read (shown, c) == answer) == right);
			game.Do ("tap " + card);
			// The number comes from the dump taken before the tap.
			return Read (shown, card);
		}

		/// <summary>
		/// Answers right, wrong, right to beat the first addition enemy in two hits, then seven
		/// more right for nine of ten, and checks the result list, the saved level, the move to
		/// Gacha and the sounds played.
		/// </summary>
		[Fact]
		public void AWonBattleHitsMissesBeatsEnemiesListsTheAnswersRaisesTheLevelAndGoesToTheGacha () {
			using (var game = new Game ()) {
				string shown = game.Do (ToBattle.Append ("wait 3").Append ("show").ToArray ());
				Assert.Contains ("Bg [bg_add]", shown);
				Assert.Matches ("DoraemonCutIn\n +Back layer 4 offset", shown);
				Answer (game, true);
				Assert.Contains ("HitEffect(Clone) [hit_", game.Do ("wait 1.2", "show"));
				// The second problem is answered wrong, so the result list's Row2 must show that
				// card's number with a wrong mark.
				int wrong = Answer (game, false);
				Assert.Contains ("MissEffect(Clone) [miss]", game.Do ("wait 1.1", "show"));
				Assert.DoesNotContain ("MissEffect", game.Do ("wait 0.5", "show"));
				Answer (game, true);
				// The first enemy is gone after its second hit.
				Assert.DoesNotContain ("battle_enemy_add_1", game.Do ("wait 3.5", "show"));
				shown = game.Do ("wait 3", "show");
				Assert.Contains ("battle_enemy_add_2(Clone) [enemy_add_2]", shown);
				Assert.Contains ("Enemy [cutin_enemy_add_2]", shown);
				// Problems three to ten, all right, give nine right answers in all.
				for (int i = 3; i < 10; i++)
					Answer (game, true);

				shown = game.Do ("wait 14.6", "show");
				Assert.Equal (9, Regex.Matches (shown, @"Mark \[right_").Count);
				Assert.Equal (wrong, Read (Under (shown, "Row2"), "Answer"));
				Assert.Contains ("Mark [wrong_", Under (shown, "Row2"));
				shown = game.Do ("wait 3.5", "show");
				Assert.Contains ("Correct [result_add_correct]", shown);
				// Winning raised the addition level from 0 to 1, as read through MenuTests.Api.
				Assert.Equal (1, MenuTests.Api.GetLevel (Global.OperatorType.Tashizan));
				game.Do ("tap BattleResult(Clone)", "wait 1.2");
				Assert.Equal ("Gacha", Engine.SceneName);
				Assert.Contains ("Head [gacha_head]", game.Do ("show"));
				foreach (string audio in new[] { "play Sounds/battle", "effect Sounds/SE11", "effect Sounds/SE12", "effect Sounds/SE13", "effect Sounds/SE14",
					"effect Sounds/SE15", "effect Sounds/SE16", "play Sounds/battle_wait", "effect Sounds/SE17", "effect Sounds/SE18", "play Sounds/win" })
					Assert.Contains ("audio: " + audio, Engine.Printed);
				// Engine counted no exceptions over the whole run.
				Assert.Equal (0, Engine.ExceptionCount);
			}
		}

		/// <summary>
		/// Six right answers of ten fall one short of the seven that level 1 needs (the first entry
		/// of `needed` below), so the battle is lost, the level stays 0 and the result tap returns
		/// to the menu.
		/// </summary>
		[Fact]
		public void ALostBattleGoesBackToTheMenu () {
			using (var game = new Game ()) {
				game.Do (ToBattle);
				for (int i = 0; i < 10; i++)
					Answer (game, i < 6);
				string shown = game.Do ("wait 18.1", "show");
				Assert.Contains ("NotCorrect [result_add_not_correct]", shown);
				Assert.Contains ("audio: play Sounds/lose", Engine.Printed);
				Assert.Equal (0, MenuTests.Api.GetLevel (Global.OperatorType.Tashizan));
				game.Do ("tap BattleResult(Clone)", "wait 1.2");
				Assert.Equal ("Menu", Engine.SceneName);
			}
		}

		/// <summary>
		/// Wins a battle, then taps the bell (Suzu) in the Gacha scene and checks the card drawn,
		/// its saving and the music volume around the draw.
		/// </summary>
		[Fact]
		public void TheBellGivesACardLoadedFromTheContentServerAndRecordedThenATapGoesBackToTheMenu () {
			using (var game = new Game ()) {
				game.Do (ToBattle);
				for (int i = 0; i < 10; i++)
					Answer (game, true);
				game.Do ("wait 18.1", "tap BattleResult(Clone)", "wait 1.2");
				Assert.Contains ("audio: play Sounds/gacha", Engine.Printed);
				Assert.Contains ("audio: effect Sounds/SE23", Engine.Printed);
				string shown = game.Do ("tap Suzu", "wait 2.1", "show");
				Assert.Contains ("PocketFront [pocket_front]", shown);
				// File numbers count from one, so card_012.png is index 11; the drawn index must
				// lie between 7 and 29.
				int card = int.Parse (Regex.Match (shown, @"Front \[vol1/card/card_(\d+)\.png\]").Groups [1].Value) - 1;
				Assert.InRange (card, 7, 29);
				// {0:D3} pads to three digits: index 11 gives card_012r.png.
				Assert.Contains (string.Format ("Back [vol1/card/card_{0:D3}r.png]", card + 1), shown);
				UserObject saved = MenuTests.Saved (game);
				Assert.True (saved.card_1 [card]);
				Assert.Equal (1, saved.add_level);
				// GachaManager is not tappable while the card shows; it becomes tappable two and a
				// half seconds later.
				Assert.DoesNotContain ("GachaManager (tap)", shown);

				AudioSource music = UnityEngine.Object.FindObjectOfType<SoundManager> ().bgmAudioSource;
				Assert.DoesNotContain ("PocketFront", game.Do ("wait 0.5", "show"));
				Assert.Contains ("GachaManager (tap)", game.Do ("wait 2", "show"));
				// The music is lowered to 0.1 around the draw and is back at 1 four seconds later;
				// two PlayGachaGet calls a second apart still leave it at 1 after 4.1 seconds.
				Assert.Equal (0.1f, music.volume);
				game.Do ("wait 4");
				Assert.Equal (1f, music.volume);
				SoundManager sound = UnityEngine.Object.FindObjectOfType<SoundManager> ();
				sound.PlayGachaGet ();
				game.Do ("wait 1");
				sound.PlayGachaGet ();
				game.Do ("wait 4.1");
				Assert.Equal (1f, music.volume);
				foreach (string audio in new[] { "effect Sounds/SE24", "effect Sounds/SE26", "effect Sounds/SE19" })
					Assert.Contains ("audio: " + audio, Engine.Printed);
				game.Do ("tap GachaManager", "wait 1.2");
				Assert.Equal ("Menu", Engine.SceneName);
			}
		}

		[Fact]
		public void TheLastCompletedRowWithoutItsGoldCardTurnsTheMachineGoldAndGivesThatCard () {
			using (var game = new Game ()) {
				game.Do ("wait 21", "hold AddButton 0.5", "click Month1");
				// The test writes into the array GetCardInfo returns and expects each newly loaded
				// Gacha scene to read those same flags.
				bool[] cards = MenuTests.Api.GetCardInfo (1);
				Func<GachaManager> open = () => {
					SceneManager.LoadScene ("Gacha");
					game.Do ("wait 0.1");
					return UnityEngine.Object.FindObjectOfType<GachaManager> ();
				};
				// Sets indices 0 to 5 and 12 to 16, leaving 17 unset, and the machine stays plain.
				foreach (int i in Enumerable.Range (0, 6).Concat (Enumerable.Range (12, 5)))
					cards [i] = true;
				Assert.False (open ().useGold);
				// Setting 17 and 32 still leaves it plain; only once 24 to 29 are also set does it
				// turn gold, with index 34 as its card, which the bell then gives and saves.
				cards [17] = cards [32] = true;
				Assert.False (open ().useGold);
				foreach (int i in Enumerable.Range (24, 6))
					cards [i] = true;
				Assert.Equal (34, open ().goaldCardIndex);
				string shown = game.Do ("show");
				Assert.Contains ("Head [gacha_head_gold]", shown);
				Assert.Contains ("Daiza [gacha_daiza_gold]", shown);
				Assert.Contains ("Particle layer Gacha", shown);
				Assert.Contains ("Front [vol1/card/card_035.png]", game.Do ("tap Suzu", "wait 2.1", "show"));
				Assert.True (MenuTests.Saved (game).card_1 [34]);
			}
		}

		/// <summary>Per operator, per level: the left and right operands' ranges and the answer's maximum.</summary>
		static readonly string[] Ranges = {
			"0 2 0 2 4|0 4 0 4 8|0 9 0 9 9|0 8 0 8 16|0 14 0 14 20|0 19 0 19 20|10 19 10 19 30|10 29 10 29 50|10 39 10 39 70|20 79 20 79 99",
			"1 2 0 2 2|1 6 0 6 6|1 9 0 9 9|1 14 0 9 14|1 19 0 9 19|1 19 0 19 19|10 19 10 19 9|10 39 10 39 29|10 69 10 69 59|20 98 0 98 98",
			"1 1 1 9 9|1 2 1 9 18|1 3 1 9 27|4 4 1 9 36|4 5 1 9 45|4 6 1 9 54|7 7 1 9 63|7 8 1 9 72|7 9 1 9 81|1 9 1 9 81",
			"2 6 2 2 3|2 12 2 2 6|2 18 2 2 9|2 13 2 3 3|2 17 2 3 6|2 20 2 3 9|4 30 4 9 3|4 60 4 9 6|4 81 4 9 9|7 81 7 9 9"
		};

		/// <summary>
		/// Each '|' part of Ranges is one level's left minimum and maximum, right minimum and
		/// maximum and answer maximum, in the order the operator index casts to OperatorType:
		/// operator 0, level 1 reads "0 2 0 2 4". Every level is generated with twelve seeds, and
		/// all ten problems are checked.
		/// </summary>
		[Fact]
		public void BattleMondaiKeepsEachLevelInRangeRepeatsForASeedAndWinsByTheLevelsThreshold () {
			var mondai = new BattleMondai ();
			for (int op = 0; op < 4; op++)
				for (int level = 1; level <= 10; level++) {
					int[] range = Ranges [op].Split ('|') [level - 1].Split (' ').Select (int.Parse).ToArray ();
					for (int seed = 1; seed <= 12; seed++) {
						Global.GetInstance ().SetSeed (seed);
						mondai.CreateMondai ((Global.OperatorType)op, level);
						for (int i = 0; i < 10; i++) {
							int l = mondai.GetLeftNumber (i), r = mondai.GetRightNumber (i), a = mondai.GetCorrectAnswer (i);
							Assert.InRange (l, range [0], range [1]);
							Assert.InRange (r, range [2], range [3]);
							Assert.InRange (a, 0, range [4]);
							Assert.Equal (a, op == 0 ? l + r : op == 1 ? l - r : op == 2 ? l * r : l / r);
							// Division must leave no remainder, so the integer quotient is the
							// true one.
							Assert.True (op != 3 || l % r == 0);
						}
					}
				}

			// The same seed must give the same ten left numbers, and seeds 5 and 6 must differ.
			Func<int, int[]> lefts = seed => {
				Global.GetInstance ().SetSeed (seed);
				mondai.CreateMondai (Global.OperatorType.Tashizan, 10);
				return Enumerable.Range (0, 10).Select (mondai.GetLeftNumber).ToArray ();
			};
			Assert.Equal (lefts (5), lefts (5));
			Assert.NotEqual (lefts (5), lefts (6));

			// The right answers each level needs to win, levels 1 to 10; each level is tried one
			// short and then exactly.
			int[] needed = { 7, 7, 8, 8, 8, 9, 9, 9, 10, 10 };
			for (int level = 1; level <= 10; level++)
				foreach (int right in new[] { needed [level - 1] - 1, needed [level - 1] }) {
					for (int i = 0; i < 10; i++)
						mondai.SetAnswer (i, mondai.GetCorrectAnswer (i) + (i < right ? 0 : 1));
					Assert.Equal (right == needed [level - 1], mondai.IsWin (level));
				}
		}

		/// <summary>
		/// Twenty draws per answer, including the edges 0 and 99. The four numbers must be
		/// distinct, include the answer and stay within answer-5 to answer+4 clipped to 0..99, so
		/// for 0 only 0 to 4 are allowed.
		/// </summary>
		[Fact]
		public void GetButtnNumbersGivesTheAnswerAmongFourDistinctNumbersNearItIn0To99 () {
			foreach (int answer in new[] { 0, 1, 4, 5, 50, 95, 99 })
				for (int n = 0; n < 20; n++) {
					int[] numbers = DoraUtil.GetButtnNumbers (answer, 4);
					Assert.Equal (4, numbers.Distinct ().Count ());
					Assert.Contains (answer, numbers);
					Assert.All (numbers, x => Assert.InRange (x, Math.Max (0, answer - 5), Math.Min (99, answer + 4)));
				}
		}

		[Fact]
		public void EnemiesTakeTwoThreeAndFiveHitsAndTheTenthProblemDealsNone () {
			using (var game = new Game ()) {
				game.Do (ToBattle);
				// A manager of the test's own, made inside a running battle; deadParticles is set
				// to an empty array.
				BattleEnemyManager manager = new GameObject ("Enemies").AddComponent<BattleEnemyManager> ();
				manager.deadParticles = new ParticleSystem[0];
				foreach (int hits in new[] { 2, 3, 5 }) {
					manager.CreateEnemy (Global.OperatorType.Hikizan);
					// For three hits: two ordinary hits return false, a hit flagged true (the
					// tenth problem) deals nothing and returns false, and the third ordinary hit
					// returns true as the enemy falls.
					for (int i = 1; i < hits; i++)
						Assert.False (manager.DamageEnemy (false));
					Assert.False (manager.DamageEnemy (true));
					Assert.True (manager.DamageEnemy (false));
					game.Do ("wait 2.1");
				}
				// After the three enemies no next one remains.
				Assert.False (manager.HasNext ());
			}
		}

		/// <summary>
		/// Runs the component with no Game. Each Step adds deltaTime (1/30 in the stub) and wraps
		/// by 2 past 1: 0.99 + 0.0333 = 1.0233 becomes -0.9767, then -0.9433. With flip the signs
		/// are mirrored.
		/// </summary>
		[Fact]
		public void CutInBackScrollsOnLayer4AndWrapsPastPlusOrMinusOne () {
			Engine.Reset ();
			foreach (bool flip in new[] { false, true }) {
				GameObject go = new GameObject ("Back");
				MeshRenderer renderer = go.AddComponent<MeshRenderer> ();
				CutInBack back = go.AddComponent<CutInBack> ();
				back.material = renderer.material;
				back.flip = flip;
				float sign = flip ? -1f : 1f;
				renderer.material.mainTextureOffset = new Vector2 (0.99f * sign, 0f);
				Engine.Step ();
				// The component sets its renderer's sorting layer to "4" on its first step.
				Assert.Equal ("4", renderer.sortingLayerName);
				Assert.Equal ((0.99f + Time.deltaTime - 2f) * sign, renderer.material.mainTextureOffset.x, 4);
				Engine.Step ();
				Assert.Equal ((0.99f + 2f * Time.deltaTime - 2f) * sign, renderer.material.mainTextureOffset.x, 4);
			}
		}
	}
}
