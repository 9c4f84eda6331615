// The host's part of the Incentive (binder) scene: the covers as UI buttons, the binder with its
// page, cards, tabs, dimmed screen and close button, and the big card prefab, wired as the
// scene's inspector would. The content server gives the covers, titles, tabs and cards.
using UnityEngine;
using UnityEngine.UI;

namespace Example {

	public static partial class Scenes {
		static void Incentive () {
			GameObject bg = Obj ("IncentiveBg", null, 0f, 0f, 5f);
			bg.AddComponent<MeshRenderer> ();
			// The background is its own root at z 5, outside the manager's hierarchy.
			bg.AddComponent<IncentiveBg> ();

			GameObject root = Obj ("Incentive");
			IncentiveManager manager = root.AddComponent<IncentiveManager> ();
			manager.emt = Transition ();
			manager.incentiveUI = Obj ("IncentiveUI", root);
			manager.binders = new Image[12];
			for (int i = 0; i < 12; i++) {
				// vol is declared inside the loop so each listener keeps its own volume, 1 to 12.
				// The loop's i is one variable shared by every closure and would read 12 once the
				// loop ends.
				int vol = i + 1;
				Button cover = UIButton ("Binder" + vol, manager.incentiveUI, "binder");
				// Every cover starts hidden.
				cover.gameObject.SetActive (false);
				cover.onClick.AddListener (() => manager.OnOpenBinder (vol));
				// UIButton adds an Image before the Button, so the cover's Image is found on the
				// same object.
				manager.binders [i] = cover.GetComponent<Image> ();
			}
			UIButton ("Close", manager.incentiveUI, "close").onClick.AddListener (manager.OnCloseIncentive);

			GameObject binder = Obj ("BinderManager", root);
			// The binder is built inactive.
			binder.SetActive (false);
			BinderManager binderManager = manager.binderManager = binder.AddComponent<BinderManager> ();
			GameObject book = Obj ("Binder", binder);
			Art (book, "binder_page", 14f, 9f);
			book.AddComponent<Animator> ().AddState ("binder_next", 0.5f);
			binderManager.binderPageSpriteRenderer = Art (Obj ("PageNumber", binder, 0f, -4f), "1", 0.4f, 0.4f);
			// Page n's sprite sits at index n - 1. The renderer starts on "1".
			binderManager.binderPageNumbers = new Sprite[6];
			for (int i = 0; i < 6; i++)
				binderManager.binderPageNumbers [i] = Engine.BlankSprite ((i + 1).ToString (), 0.4f, 0.4f);
			binderManager.volNumberSpriteRenderer = Obj ("VolNumber", binder, -5.5f, 3.8f).AddComponent<SpriteRenderer> ();
			binderManager.titleSpriteRenderer = Obj ("Title", binder, 0f, 3.8f).AddComponent<SpriteRenderer> ();

			binderManager.binderCards = new IncentiveCard[6];
			// Two rows of three: x = -3 + 3(i % 3) and y = 1.5 - 3(i / 3). For i = 4 that gives x
			// 0, y -1.5.
			for (int i = 0; i < 6; i++)
				binderManager.binderCards [i] = Card ("Card" + (i + 1), binder, -3f + 3f * (i % 3), 1.5f - 3f * (i / 3), 1.2f, 1.6f);

			binderManager.tabs = new BinderTab[6];
			for (int i = 0; i < 6; i++) {
				// Tabs run down from y 2.5 to -2.5 in steps of 1.
				GameObject tab = Obj ("Tab" + (i + 1), binder, 6.5f, 2.5f - 1f * i);
				Art (tab, "tab_" + (i + 1) + "_off", 1f, 0.8f);
				tab.AddComponent<BoxCollider2D> ();
				BinderTab binderTab = binderManager.tabs [i] = tab.AddComponent<BinderTab> ();
				binderTab.index = i;
				// Index 0 is the off sprite and index 1 is the on sprite. The art starts off.
				binderTab.tabSprites = new[] { Engine.BlankSprite ("tab_" + (i + 1) + "_off", 1f, 0.8f), Engine.BlankSprite ("tab_" + (i + 1), 1f, 0.8f) };
			}

			GameObject black = Obj ("Black", binder, 0f, 0f, -1f);
			// Full-screen black at alpha 0, with its own collider.
			binderManager.black = Art (black, "black", 17.8f, 10f, 0f);
			black.AddComponent<BoxCollider2D> ();
			black.AddComponent<BinderBlackScreen> ();

			GameObject close = Obj ("BinderClose", binder, 7.5f, 4.2f);
			Art (close, "close", 0.6f, 0.6f);
			close.AddComponent<BoxCollider2D> ();
			close.AddComponent<BinderCloseBtn> ();

			IncentiveCard big = Card ("BigCard", null, -4.5f, 0f, 3f, 4.2f);
			// Card places only x and y, so z -2 is set afterwards by overwriting the whole local
			// position.
			big.transform.localPosition = new Vector3 (-4.5f, 0f, -2f);
			big.isBigSize = true;
			Animator animator = big.gameObject.AddComponent<Animator> ();
			animator.AddState ("card_show_back", 0.5f);
			animator.AddState ("card_show_front", 0.5f);
			big.particleSystem = Obj ("Kira", big.gameObject).AddComponent<ParticleSystem> ();
			// Made a prefab with no state played, unlike the battle and gacha prefabs.
			binderManager.bigCardPrefab = Engine.MakePrefab (big);

			Camera ();
		}

		/// <summary>A card: its collider, and the front and back renderers as its children.</summary>
		static IncentiveCard Card (string name, GameObject parent, float x, float y, float width, float height) {
			GameObject go = Obj (name, parent, x, y);
			// The collider matches the sprite size, and both faces are children at the card's
			// origin.
			go.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height);
			IncentiveCard card = go.AddComponent<IncentiveCard> ();
			card.frontSpriteRenderer = Art (Obj ("Front", go), "card_front", width, height);
			card.backSpriteRenderer = Art (Obj ("Back", go), "card_back", width, height);
			return card;
		}
	}
}
