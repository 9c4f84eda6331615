/*
 * Runs each explanation (Kaisetsu) scene as a comic of panels Koma1 to Koma8 and checks it through
 * the `show` dump. Draws gives, per scene, how to work out the answer from the numbers shown,
 * which item to count and how many there should be, and any texts that must show. Number reads
 * either a NumberSprite's digits or a count of item objects and reaches the Draw functions through
 * the Shown delegate. One test goes from menu to menu for every scene, one loads scenes straight
 * to the game panel, one steps the panels through the manager, and one drags a bird between wires.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests {

	public class KaisetsuTests {
		/// <summary>A number read from the scene: a NumberSprite's digits, by the object's name.</summary>
		delegate int Shown (string name);

		/// <summary>Per scene: the answer from the numbers shown, the item drawn and how many of it, texts the scene must show ('|' between them), the table's row.</summary>
		record Draw (string Scene, Func<Shown, int> Answer, string Item, Func<Shown, int> Items, Func<Shown, string> Shows = null, string Dan = null);

		static readonly Draw[] Draws = {
			new Draw ("Add1", n => n ("TopNum") + n ("BottomNum"), "Bird", n => n ("TopNum") + n ("BottomNum")),
			new Draw ("Add2", n => n ("TopNum") + n ("BottomNum"), "Bird", n => n ("TopNum") + n ("BottomNum")),
			new Draw ("Add3", n => n ("NobitaNumber") + n ("DoraNumber"), "Coin", n => Coins (n ("NobitaNumber")) + Coins (n ("DoraNumber"))),
			new Draw ("Sub1", n => n ("AllNumber") - n ("RemainingNumber"), "Dorayaki", n => n ("AllNumber")),
			new Draw ("Sub2", n => n ("AllNumber") - n ("EatNumber"), "Dorayaki", n => n ("AllNumber")),
			new Draw ("Sub3", n => n ("ManaNumber") - n ("UseNumber"), "Coin", n => Coins (n ("ManaNumber"))),
			new Draw ("Mul1", n => n ("CakeNumber1") * n ("BoxNumber1"), "Cakebox", n => n ("BoxNumber1"),
				n => "Cakebox(Clone) [cakebox_" + n ("CakeNumber1"), "CakeNumber1"),
			new Draw ("Mul2", n => n ("CookieNumber") * n ("TrayNumber"), "Cookietray", n => n ("TrayNumber"),
				n => "Word1 [kakezan_" + n ("CookieNumber") + "x" + n ("TrayNumber"), "CookieNumber"),
			new Draw ("Mul3", n => n ("Target") * n ("PointNumber"), "Target", n => n ("Target"),
				n => "Target(Clone) [target_" + n ("PointNumber") + "|Word [kakezan_" + n ("PointNumber") + "x" + n ("Target"), "PointNumber"),
			new Draw ("Div1", n => n ("OnigiriNumber") / 2, "Onigiri", n => n ("OnigiriNumber")),
			new Draw ("Div2", n => n ("SandwichNumber") / n ("HitoNumber"), "Sandwich", n => n ("SandwichNumber"),
				n => "KakeRightNumber\n      N1 [" + n ("SandwichNumber") / n ("HitoNumber")),
			new Draw ("Div3", n => n ("CookieNumber") / n ("HitoNumber"), "Hito", n => n ("HitoNumber")),
		};

		/// <summary>
		/// Tens plus units: 34 yen gives 3 + 4 = 7, the count of Coin objects expected.
		/// </summary>
		static int Coins (int yen) {
			return yen / 10 + yen % 10;
		}

		/// <summary>The digits under the named object in `show`; with no such object, how many items of that name show.</summary>
		static int Number (string shown, string name) {
			string[] lines = shown.Split ('\n');
			// A line matches only as the bare name or the name and a space, so "Button1" does not
			// match "Button10".
			int i = Array.FindIndex (lines, l => l.Trim () == name || l.TrimStart ().StartsWith (name + " "));
			if (i < 0)
				return Regex.Matches (shown, "\n *" + name + @"(\(Clone\)|\d) \[").Count;
			int indent = lines [i].Length - lines [i].TrimStart ().Length;
			string digits = "";
			// Reads the deeper-indented children, taking the first digit after '[' from lines
			// whose name starts with N: "N1 [2" and "N2 [5" give 25. An empty result makes
			// int.Parse throw.
			for (i++; i < lines.Length && lines [i].Length - lines [i].TrimStart ().Length > indent; i++)
				digits += Regex.Match (lines [i], @"^ *N\S* \[(\d)").Groups [1].Value;
			return int.Parse (digits);
		}

		static string[] Comic (params int[] panels) {
			// Each panel gets a wait, a tap, a short wait and a second tap.
			return panels.SelectMany (p => new[] { "wait 0.6", "tap Koma" + p, "wait 0.3", "tap Koma" + p }).ToArray ();
		}

		[Fact]
		public void EveryExplanationRunsFromTheMenuThroughARightOrAWrongAnswerBackToTheMenu () {
			using (var game = new Game ()) {
				game.Do ("wait 21");
				UnityEngine.Object.FindObjectOfType<WebAPI> ().SetLogin (1, 12);
				for (int s = 0; s < Draws.Length; s++) {
					string scene = "Kaisetsu" + Draws [s].Scene;
					// Even draws answer right and odd ones wrong, so each operator gets both.
					bool right = s % 2 == 0;
					// The first three letters of the scene pick the menu button: "Mul2" holds
					// MulButton.
					game.Do ("hold " + Draws [s].Scene.Substring (0, 3) + "Button 0.5", "click " + scene, "click Use", "wait 1.2");
					Assert.Equal (scene, Engine.SceneName);
					Assert.Contains ("audio: play Sounds/kaisetsu", Engine.Printed);
					Assert.Contains ("TapFinger [tap_finger]", game.Do ("wait 3.1", "show"));
					// The first tap on Koma1 hides the finger; Skip(2) below drops the wait and
					// tap already given to Koma1.
					Assert.DoesNotContain ("TapFinger", game.Do ("tap Koma1", "show"));
					string shown = game.Do (Comic (1, 2, 3).Skip (2).Append ("wait 0.6").Append ("show").ToArray ());
					Assert.Contains ("Koma4 (tap)", shown);
					// The answer is read while panels 1 to 3 show the numbers, before the game
					// panel opens.
					int answer = Draws [s].Answer (name => Number (shown, name));

					shown = game.Do ("tap Koma4", "wait 0.6", "show");
					Assert.Contains ("MangaBg [" + Draws [s].Scene.ToLower () + "_manga alpha 0.00]", shown);
					Assert.Contains ("TapFinger [tap_finger]", shown);
					// Only the multiplication draws name a number for the table that KukuButton
					// opens and KukuClose shuts.
					if (Draws [s].Dan != null) {
						string dan = "Kuku [kuku_" + Number (shown, Draws [s].Dan) + "]";
						shown = game.Do ("tap KukuButton", "show");
						Assert.Contains (dan, shown);
						Assert.DoesNotContain ("KukuLeft", shown);
						Assert.DoesNotContain ("Kuku [", game.Do ("tap KukuClose", "show"));
					}
					Assert.Contains ("Koma4 (tap)", game.Do ("tap ReturnButton", "wait 0.3", "show"));
					shown = game.Do ("tap Koma4", "wait 0.6", "show");
					// The first button holding the answer when right, otherwise the first not
					// holding it.
					string button = new[] { "Button1", "Button2", "Button3" }.First (b => (Number (shown, b) == answer) == right);
					shown = game.Do ("tap " + button, "wait 0.6", "show");
					// A right answer opens Koma7 and a wrong one Koma5, and two more panels then
					// end in the menu.
					Assert.Contains (right ? "Koma7 (tap)" : "Koma5 (tap)", shown);
					Assert.DoesNotContain (right ? "Koma5" : "Koma7", shown);
					game.Do (Comic (right ? new[] { 7, 8 } : new[] { 5, 6 }).Append ("wait 1.1").ToArray ());
					Assert.Equal ("Menu", Engine.SceneName);
					game.Do ("wait 3");
				}
				Assert.Equal (0, Engine.ExceptionCount);
			}
		}

		/// <summary>Loads the scene straight away and opens its game panel in place of the first.</summary>
		static string Load (Game game, string scene) {
			Engine.LoadScene ("Kaisetsu" + scene);
			// The short wait lets the scene's objects start before the panels are read.
			game.Do ("wait 0.1");
			KaisetsuKoma[] komas = UnityEngine.Object.FindObjectOfType<KaisetsuKomaManager> ().komas;
			komas [0].gameObject.SetActive (false);
			komas [3].gameObject.SetActive (true);
			return game.Do ("show");
		}

		[Fact]
		public void EachManagersDrawAgreesWithTheNumbersItShowsAndItsAnswerBar () {
			// correctAnswer is private, so it is read by reflection and compared with the answer
			// worked out from the shown numbers.
			FieldInfo correct = typeof(KaisetsuManager).GetField ("correctAnswer", BindingFlags.Instance | BindingFlags.NonPublic);
			using (var game = new Game ()) {
				game.Do ("wait 1");
				foreach (Draw draw in Draws)
					for (int i = 0; i < 12; i++) {
						string shown = Load (game, draw.Scene);
						Shown n = name => Number (shown, name);
						int answer = draw.Answer (n);
						Assert.Equal (draw.Items (n), Number (shown, draw.Item));
						// A draw without Shows splits "" into one empty part, which every dump
						// contains.
						foreach (string part in (draw.Shows?.Invoke (n) ?? "").Split ('|'))
							Assert.Contains (part, shown);
						int[] buttons = { n ("Button1"), n ("Button2"), n ("Button3") };
						Assert.Contains (answer, buttons);
						// The three buttons must be distinct, and one must hold the answer.
						Assert.Equal (3, buttons.Distinct ().Count ());
						Assert.Equal (answer, correct.GetValue (UnityEngine.Object.FindObjectOfType<KaisetsuManager> ()));
					}
				Assert.Equal (0, Engine.ExceptionCount);
			}
		}

		[Fact]
		public void PanelsRunWrongToFourAndFiveRightToSixAndSevenThenTheMenuAndTheFingerWaitsOnComicsOnly () {
			using (var game = new Game ()) {
				game.Do ("wait 1");
				foreach (bool right in new[] { false, true }) {
					Engine.LoadScene ("KaisetsuAdd1");
					game.Do ("wait 0.1");
					var manager = UnityEngine.Object.FindObjectOfType<KaisetsuKomaManager> ();
					var opened = new System.Collections.Generic.List<int> ();
					// At most eight steps; each waits 3.1 seconds, checks the finger, opens the
					// next panel and records the index that turned active.
					for (int step = 0; step < 8; step++) {
						game.Do ("wait 3.1");
						// The finger shows on every panel but index 3, the game panel, and
						// OnNextKoma hides it.
						Assert.Equal (opened.LastOrDefault () != 3, manager.tapFinger.activeSelf);
						bool[] before = manager.komas.Select (k => k.gameObject.activeSelf).ToArray ();
						// In a right run OnCorrect is called on the game panel before moving on.
						if (right && opened.LastOrDefault () == 3)
							manager.OnCorrect ();
						manager.OnNextKoma ();
						Assert.False (manager.tapFinger.activeSelf);
						// Index 0 is Koma1, already active, so FirstOrDefault's 0 means no panel
						// opened: the comic is over and the scene leaves for the menu.
						int next = Enumerable.Range (0, 8).FirstOrDefault (i => !before [i] && manager.komas [i].gameObject.activeSelf);
						if (next == 0) {
							game.Do ("wait 1.1");
							break;
						}
						opened.Add (next);
					}
					// Wrong runs open indices 1 to 5 in order; right ones skip 4 and 5 for 6 and
					// 7.
					Assert.Equal (right ? new[] { 1, 2, 3, 6, 7 } : new[] { 1, 2, 3, 4, 5 }, opened);
					Assert.Equal ("Menu", Engine.SceneName);
				}
			}
		}

		[Fact]
		public void ABirdDroppedAboveThreeQuartersSnapsToTheTopWireElseToTheBottomOne () {
			using (var game = new Game ()) {
				game.Do ("wait 1");
				string shown = Load (game, "Add1");
				// Before any drag, the number of birds at y = 2.5 equals TopNum.
				Assert.Equal (Number (shown, "TopNum"), UnityEngine.Object.FindObjectsOfType<KaisetsuBird> ().Count (b => b.transform.position.y == 2.5f));
				game.Do ("wait 0.3", "tap Koma4", "wait 0.3");
				Transform bird = GameObject.Find ("Bird(Clone)").transform;
				// Dropped at x 5, y 0.8 and 4.8 snap to 2.5, and y 0.7 and -4 to -1, so the split
				// lies between 0.7 and 0.8; x is kept.
				foreach (var (y, wire) in new[] { ("0.8", 2.5f), ("0.7", -1f), ("4.8", 2.5f), ("-4", -1f) }) {
					game.Do ("drag Bird(Clone) 5 " + y);
					Assert.Equal (5f, bird.position.x, 3);
					Assert.Equal (wire, bird.position.y, 3);
				}
				Assert.Contains ("audio: effect Sounds/SE08", Engine.Printed);
			}
		}
	}
}
