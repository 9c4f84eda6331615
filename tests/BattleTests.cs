using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests {

	public class BattleTests {
		static readonly string[] ToBattle = { "wait 21", "hold AddButton 0.5", "click Month1", "wait 0.3", "tap Level1", "click Use", "wait 1.2" };
		static readonly string[] Cards = { "Nobita", "Shizuka", "Jaian", "Suneo" };

		static int Indent (string line) {
			return line.Length - line.TrimStart (' ').Length;
		}

		/// <summary>The lines `show` prints under the first object called `name`.</summary>
		static string Under (string shown, string name) {
			string[] lines = shown.Split ('\n');
			int at = Array.FindIndex (lines, l => Regex.IsMatch (l, @"^ *" + Regex.Escape (name) + @"\b"));
			return string.Join ("\n", lines.Skip (at + 1).TakeWhile (l => Indent (l) > Indent (lines [at])));
		}

		/// <summary>The number a NumberSprite shows: its digit sprites in `show`.</summary>
		static int Read (string shown, string name) {
			return int.Parse (string.Concat (Regex.Matches (Under (shown, name), @"\[(\d)").Select (m => m.Groups [1].Value)));
		}

		/// <summary>Waits for the cards, reads the problem and the cards from `show`, taps the right card or a wrong one; gives the number tapped.</summary>
		static int Answer (Game game, bool right) {
			string shown = game.Do ("show");
			for (int i = 0; i < 60 && !shown.Contains ("Nobita [card_nobita] (tap)"); i++)
				shown = game.Do ("wait 0.5", "show");
			int l = Read (shown, "Left"), r = Read (shown, "Right");
			string op = Regex.Match (shown, @"Operator \[op_(\w+)").Groups [1].Value;
			int answer = op == "add" ? l + r : op == "sub" ? l - r : op == "mul" ? l * r : l / r;
			string card = Cards.First (c => (Read (shown, c) == answer) == right);
			game.Do ("tap " + card);
			return Read (shown, card);
		}

		[Fact]
		public void AWonBattleHitsMissesBeatsEnemiesListsTheAnswersRaisesTheLevelAndGoesToTheGacha () {
			using (var game = new Game ()) {
				string shown = game.Do (ToBattle.Append ("wait 3").Append ("show").ToArray ());
				Assert.Contains ("Bg [bg_add]", shown);
				Assert.Matches ("DoraemonCutIn\n +Back layer 4 offset", shown);
				Answer (game, true);
				Assert.Contains ("HitEffect(Clone) [hit_", game.Do ("wait 1.2", "show"));
				int wrong = Answer (game, false);
				Assert.Contains ("MissEffect(Clone) [miss]", game.Do ("wait 1.1", "show"));
				Assert.DoesNotContain ("MissEffect", game.Do ("wait 0.5", "show"));
				Answer (game, true);
				Assert.DoesNotContain ("battle_enemy_add_1", game.Do ("wait 3.5", "show"));
				shown = game.Do ("wait 3", "show");
				Assert.Contains ("battle_enemy_add_2(Clone) [enemy_add_2]", shown);
				Assert.Contains ("Enemy [cutin_enemy_add_2]", shown);
				for (int i = 3; i < 10; i++)
					Answer (game, true);

				shown = game.Do ("wait 14.6", "show");
				Assert.Equal (9, Regex.Matches (shown, @"Mark \[right_").Count);
				Assert.Equal (wrong, Read (Under (shown, "Row2"), "Answer"));
				Assert.Contains ("Mark [wrong_", Under (shown, "Row2"));
				shown = game.Do ("wait 3.5", "show");
				Assert.Contains ("Correct [result_add_correct]", shown);
				Assert.Equal (1, MenuTests.Api.GetLevel (Global.OperatorType.Tashizan));
				game.Do ("tap BattleResult(Clone)", "wait 1.2");
				Assert.Equal ("Gacha", Engine.SceneName);
				Assert.Contains ("head [gacha_head]", game.Do ("show"));
				foreach (string audio in new[] { "play Sounds/battle", "effect Sounds/SE11", "effect Sounds/SE12", "effect Sounds/SE13", "effect Sounds/SE14",
					"effect Sounds/SE15", "effect Sounds/SE16", "play Sounds/battle_wait", "effect Sounds/SE17", "effect Sounds/SE18", "play Sounds/win" })
					Assert.Contains ("audio: " + audio, Engine.Printed);
				Assert.Equal (0, Engine.ExceptionCount);
			}
		}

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
	}
}
