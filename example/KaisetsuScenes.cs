// The host's part of the twelve explanation scenes: eight comic panels under KaisetsuKomaManager
// (0-2 the story, 3 the game, 4-5 after a wrong answer, 6-7 after a right one), wired as the
// scenes' inspector would, with blank placeholder art. Only the game panel's manager differs; its
// own fields are built by their type, numbers named "komaN..." in a balloon of panel N.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example {

	public static partial class Scenes {
		/// <summary>Managers that hide their game panel in Awake: the panel is active at load, so they draw before panels 1-2 show.</summary>
		static readonly string[] GameActiveAtLoad = { "KaisetsuSub1", "KaisetsuSub2", "KaisetsuMul1", "KaisetsuMul2", "KaisetsuDiv2" };

		static void RegisterKaisetsu () {
			// Four operators times three numbers gives twelve scenes, such as "KaisetsuMul2".
			// These are the names the menu's buttons open.
			foreach (string op in Operators)
				for (int n = 1; n <= 3; n++) {
					// scene is declared inside the inner loop so each registered lambda keeps its
					// own name.
					string scene = "Kaisetsu" + op + n;
					Engine.RegisterScene (scene, () => Kaisetsu (scene));
				}
		}

		static void Kaisetsu (string scene) {
			Camera ();
			// "KaisetsuMul2" gives the art prefix "mul2".
			string art = scene.Substring ("Kaisetsu".Length).ToLower ();
			GameObject root = Obj ("Kaisetsu");
			KaisetsuKomaManager komaManager = root.AddComponent<KaisetsuKomaManager> ();
			komaManager.emt = Transition ();
			komaManager.tapFinger = Obj ("TapFinger", root, 3f, -2f, -3f);
			Art (komaManager.tapFinger, "tap_finger");
			komaManager.tapFinger.SetActive (false);
			komaManager.komas = new KaisetsuKoma[8];
			for (int i = 0; i < 8; i++) {
				// Each later panel sits 0.1 nearer, so panel 1 is at z 0 and panel 8 at -0.7.
				GameObject go = Obj ("Koma" + (i + 1), root, 0f, 0f, -0.1f * i);
				// && binds tighter than ||. Panel 1 is always active, and panel 4 is active only
				// for the scenes listed.
				go.SetActive (i == 0 || i == 3 && GameActiveAtLoad.Contains (scene));
				KaisetsuKoma koma = komaManager.komas [i] = go.AddComponent<KaisetsuKoma> ();
				koma.isGame = i == 3;
				if (!koma.isGame) {
					// For i = 4 in "KaisetsuMul2", both the background and the balloons use
					// "mul2_koma5".
					koma.bgAndCharSprites = new[] { Art (Obj ("Bg", go, 0f, 0f, 0.5f), art + "_koma" + (i + 1), 17.8f, 10f) };
					koma.serifuSprites = new[] { Balloon (go, art + "_koma" + (i + 1), 1), Balloon (go, art + "_koma" + (i + 1), 2) };
				}
				// Every panel, the game panel included, gets a full-screen collider.
				go.AddComponent<BoxCollider2D> ().size = new Vector2 (17.8f, 10f);
			}
			// The manager type is looked up by name, such as "KaisetsuMul2Manager", in the
			// assembly that holds KaisetsuManager.
			GamePanel (komaManager.komas, art, typeof(KaisetsuManager).Assembly.GetType (scene + "Manager"));
		}

		static SpriteRenderer Balloon (GameObject panel, string art, int n) {
			// Balloon 1 sits at x -4 and balloon 2 at x 4, both at y 3.
			return Art (Obj ("Serifu" + n, panel, n == 1 ? -4f : 4f, 3f, 0.5f), art + "_serifu" + n, 3f, 1.5f);
		}

		/// <summary>The game panel: comic, scrolling background, answer bar, return button and the manager's own fields; interactive parts sit behind the panel's collider.</summary>
		static void GamePanel (KaisetsuKoma[] komas, string art, Type type) {
			GameObject panel = komas [3].gameObject;
			// The cast requires the looked-up type to derive from KaisetsuManager.
			KaisetsuManager manager = (KaisetsuManager)panel.AddComponent (type);
			manager.mangaObjects = Obj ("Manga", panel, 0f, 0f, 0.5f);
			Art (Obj ("MangaBg", manager.mangaObjects), art + "_manga", 17.8f, 10f);
			// This must come before the field loop, which reaches panel 4's balloon through
			// serifuSprites[0].
			komas [3].serifuSprites = new[] { Balloon (manager.mangaObjects, art + "_manga", 1) };
			GameObject bg = Obj ("GameBg", panel, 0f, 0f, 1f);
			bg.AddComponent<MeshRenderer> ().material.SetColor ("_TintColor", Color.white);
			manager.gameBg = bg.AddComponent<KaisetsuGameBg> ();

			// The bar starts at y -9.
			manager.buttonBar = Obj ("ButtonBar", panel, 0f, -9f, 0.5f).AddComponent<KaisetsuButtonBar> ();
			manager.buttonBar.buttons = new KaisetsuButton[3];
			for (int i = 0; i < 3; i++) {
				// Three answer buttons at x -3, 0 and 3.
				KaisetsuButton button = Touchable<KaisetsuButton> ("Button" + (i + 1), manager.buttonBar.gameObject, -3f + 3f * i, 0f, "answer_button", 2f, 1f);
				button.onSprite = Engine.BlankSprite ("answer_button", 2f, 1f);
				button.offSprite = Engine.BlankSprite ("answer_button_off", 2f, 1f);
				button.numberSprite = Digits ("Number", button.gameObject, 0f, 0f);
				manager.buttonBar.buttons [i] = button;
			}
			KaisetsuReturnButton back = Touchable<KaisetsuReturnButton> ("ReturnButton", panel, -7.5f, 4f, "return_button", 1.5f, 1f);
			back.onSprite = Engine.BlankSprite ("return_button", 1.5f, 1f);
			back.offSprite = Engine.BlankSprite ("return_button_off", 1.5f, 1f);

			// Each number or word field not tied to a panel moves x on by 1.5 before use, so the
			// first lands at -4 and the next at -2.5.
			float x = -5.5f;
			// DeclaredOnly limits this to fields declared on the scene's own manager type, not
			// those inherited from KaisetsuManager.
			foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
				string name = char.ToUpper (field.Name [0]) + field.Name.Substring (1);
				object value;
				if (field.FieldType == typeof(NumberSprite) && name.StartsWith ("Koma")) {
					// The fifth character picks the panel. "Koma5..." gives '5' - '1' = 4, the
					// fifth panel, and a non-digit gives 6, the seventh panel. The name must be
					// longer than four characters.
					int index = char.IsDigit (name [4]) ? name [4] - '1' : 6;
					value = Digits (name, komas [index].serifuSprites [0].gameObject, 0f, 0f);
				} else if (field.FieldType == typeof(NumberSprite))
					value = Digits (name, panel, x += 1.5f, 4.3f);
				else if (field.FieldType == typeof(KakezanWord))
					value = Word (name, panel, x += 1.5f);
				else if (field.FieldType == typeof(KaisetsuKukuButton)) {
					KaisetsuKukuButton kukuButton = Touchable<KaisetsuKukuButton> (name, panel, 7.5f, 4f, "kuku_button_off", 1f, 0.8f);
					kukuButton.kukuButtonSprites = new[] { Engine.BlankSprite ("kuku_button_on"), Engine.BlankSprite ("kuku_button_off") };
					// The offsets (-7.5, -4) are the negation of the button's own position.
					kukuButton.kuku = Kuku (kukuButton.gameObject, -7.5f, -4f);
					value = kukuButton;
				} else if (field.FieldType == typeof(SpriteRenderer[]))
					value = Enumerable.Range (1, 9).Select (n => Art (Obj ("Hito" + n, panel, -5f + n, -1.5f, 0.5f), "hito", 0.8f, 1.2f)).ToArray ();
				else
					value = Item (field.FieldType);
				field.SetValue (manager, value);
			}
		}

		static T Touchable<T> (string name, GameObject parent, float x, float y, string sprite, float width, float height) where T : Component {
			// Every touchable sits at z 0.5 with a collider.
			GameObject go = Obj (name, parent, x, y, 0.5f);
			Art (go, sprite, width, height);
			go.AddComponent<BoxCollider2D> ();
			return go.AddComponent<T> ();
		}

		/// <summary>The spoken product, one sprite per pair in row-major order: "kakezan_3x7".</summary>
		static KakezanWord Word (string name, GameObject parent, float x) {
			GameObject go = Obj (name, parent, x, 4.3f);
			Art (go, "kakezan_1x1", 2f, 0.6f);
			KakezanWord word = go.AddComponent<KakezanWord> ();
			// Index i is the pair (i / 9 + 1, i % 9 + 1). For example, i = 20 gives "kakezan_3x3",
			// so a pair (a, b) sits at (a - 1) * 9 + (b - 1).
			word.words = Enumerable.Range (0, 81).Select (i => Engine.BlankSprite ("kakezan_" + (i / 9 + 1) + "x" + (i % 9 + 1), 2f, 0.6f)).ToArray ();
			return word;
		}

		/// <summary>An item prefab, out of the scene: sprite, collider and its sprite set; the manager instantiates it.</summary>
		static Component Item (Type type) {
			// KaisetsuCoin gives "Coin", KaisetsuCookietray gives "Cookietray" and
			// KaisetsuTargetItem gives "Target".
			string name = type.Name.Substring ("Kaisetsu".Length).Replace ("Item", "");
			bool large = type == typeof(KaisetsuCakebox) || type == typeof(KaisetsuCookietray) || type == typeof(KaisetsuTargetItem);
			GameObject go = Obj (name, null, 0f, 0f, 0.5f);
			// Large items are 2.4 by 2 and the others are 0.9 by 0.9.
			Art (go, name.ToLower (), large ? 2.4f : 0.9f, large ? 2f : 0.9f);
			go.AddComponent<BoxCollider2D> ();
			Component item = go.AddComponent (type);
			if (item is KaisetsuCoin coin) {
				coin.oneYen = Engine.BlankSprite ("coin_1", 0.9f, 0.9f);
				coin.tenYen = Engine.BlankSprite ("coin_10", 0.9f, 0.9f);
			} else if (item is KaisetsuCakebox cakebox)
				cakebox.cakeboxSprites = Sprites ("cakebox_", 1);
			else if (item is KaisetsuCookietray tray)
				tray.traySprites = Sprites ("cookietray_", 4);
			else if (item is KaisetsuTargetItem target)
				target.targetSprites = Sprites ("target_", 7);
			return Engine.MakePrefab (item);
		}

		static Sprite[] Sprites (string prefix, int first) {
			// Three sprites from first, all at the large item size of 2.4 by 2.
			return Enumerable.Range (first, 3).Select (n => Engine.BlankSprite (prefix + n, 2.4f, 2f)).ToArray ();
		}
	}
}
