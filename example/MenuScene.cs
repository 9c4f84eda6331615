// The host's part of the Menu scene: the objects its scripts look up or bind, wired as the
// scene's inspector would, with blank placeholder art.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example {

	public static partial class Scenes {
		/// <summary>
		/// Index i is cast to Global.OperatorType here and in the Battle scene, so this order must
		/// match that enum.
		/// </summary>
		static readonly string[] Operators = { "Add", "Sub", "Mul", "Div" };

		static void Menu () {
			GameObject root = Obj ("Menu");
			MainMenuManager manager = root.AddComponent<MainMenuManager> ();

			GameObject machine = Obj ("TimeMachine", root, 2.5f, 1.5f);
			Art (machine, "time_machine", 4f, 3f);
			TimeMachine timeMachine = machine.AddComponent<TimeMachine> ();
			GameObject light = Obj ("MenuLight", machine);
			timeMachine.light = light.AddComponent<MenuLight> ();
			timeMachine.light.black = Art (Obj ("Black", light), "light_black", 4f, 3f);
			// The on light starts at alpha 0, while the black and off lights start opaque.
			timeMachine.light.onLight = Art (Obj ("OnLight", light), "light_on", 4f, 3f, 0f);
			timeMachine.light.offLight = Art (Obj ("OffLight", light), "light_off", 4f, 3f);
			GameObject screen = Obj ("MenuScreen", machine, 0f, 0.3f);
			timeMachine.screen = screen.AddComponent<MenuScreen> ();
			GameObject screenBlack = Obj ("ScreenBlack", screen);
			Art (screenBlack, "screen_black", 2f, 1.2f);
			timeMachine.screen.screenBlack = screenBlack.AddComponent<Animator> ();
			timeMachine.screen.screenBlack.AddState ("onscreen", 0.5f);
			timeMachine.screen.screenTile = Obj ("ScreenTile", screen);
			timeMachine.screen.screenTile.SetActive (false);
			// MoveTextureTile gets the material of the renderer that Art puts on the tile.
			timeMachine.screen.screenTile.AddComponent<MoveTextureTile> ().material = Art (timeMachine.screen.screenTile, "screen_tile", 2f, 1.2f).material;
			GameObject timer = Obj ("MenuTimer", machine, 1.2f, -1f);
			Art (timer, "timer", 0.6f, 0.6f);
			timeMachine.timer = timer.AddComponent<MenuTimer> ();
			GameObject lightBar = Obj ("LightBar", machine, 4f, 0.8f);
			Art (lightBar, "light_bar", 0.6f, 0.4f);
			lightBar.AddComponent<BoxCollider2D> ();
			lightBar.AddComponent<LightBar> ();

			for (int i = 0; i < 4; i++) {
				// x = -7 + 1.5i places the buttons at -7, -5.5, -4 and -2.5.
				GameObject button = Obj (Operators [i] + "Button", root, -7f + 1.5f * i, -3.3f);
				Art (button, "button_" + Operators [i].ToLower (), 1.2f, 0.8f);
				button.AddComponent<BoxCollider2D> ();
				MenuButton menuButton = button.AddComponent<MenuButton> ();
				menuButton.buttonType = MenuButton.ButtonType.Operator;
				menuButton.operatorType = (Global.OperatorType)i;
				menuButton.buttonSprite = Engine.BlankSprite ("button_" + Operators [i].ToLower (), 1.2f, 0.8f);
				menuButton.selectedSprite = Engine.BlankSprite ("button_" + Operators [i].ToLower () + "_selected", 1.2f, 0.8f);
			}

			ScrollRect[] kaisetsu = new ScrollRect[4];
			ScrollRect[] mondai = new ScrollRect[4];
			for (int i = 0; i < 4; i++) {
				// Each operator has two lists, the explanations at x -5.5 and the question months
				// at -1.5.
				kaisetsu [i] = List ("Kaisetsu" + Operators [i], root, -5.5f);
				for (int n = 1; n <= 3; n++) {
					// sceneName is declared inside the loop so each listener opens its own scene.
					// The names match those RegisterKaisetsu registers.
					string sceneName = "Kaisetsu" + Operators [i] + n;
					UIButton (sceneName, kaisetsu [i].content.gameObject, "kaisetsu_" + Operators [i].ToLower () + "_" + n)
						.onClick.AddListener (() => manager.OnOpenKaisetsuCommicSelected (sceneName));
				}
				mondai [i] = List ("Mondai" + Operators [i], root, -1.5f);
				for (int month = 1; month <= 12; month++) {
					Button entry = UIButton ("Month" + month, mondai [i].content.gameObject, "month_" + month);
					// Each entry stores its month, 1 to 12.
					entry.gameObject.AddComponent<MenuMondaishu> ().month = month;
				}
			}
			// These fields take the lists in Operators order.
			manager.kaisetsuAdd = kaisetsu [0];
			manager.kaisetsuSub = kaisetsu [1];
			manager.kaisetsuMul = kaisetsu [2];
			manager.kaisetsuDiv = kaisetsu [3];
			manager.mondaiAdd = mondai [0];
			manager.mondaiSub = mondai [1];
			manager.mondaiMul = mondai [2];
			manager.mondaiDiv = mondai [3];

			foreach (bool isMondai in new[] { false, true }) {
				// The explanation bar sits at x -7.8 and the question bar at -3.5.
				GameObject bar = Obj (isMondai ? "MondaiBar" : "KaisetsuBar", root, isMondai ? -3.5f : -7.8f, -0.6f);
				Art (bar, "book_bar", 0.5f, 0.3f);
				bar.AddComponent<BoxCollider2D> ();
				bar.AddComponent<BookBar> ().isMondai = isMondai;
			}

			GameObject sideBar = Obj ("SideBar", root, 8f, 2.5f);
			Art (sideBar, "side_bar", 1.2f, 3f);
			sideBar.AddComponent<BoxCollider2D> ();
			sideBar.AddComponent<Animator> ().AddState ("onsidebar", 0.5f);
			sideBar.AddComponent<Copy> ();
			sideBar.AddComponent<MenuSideBar> ();

			GameObject book = Obj ("Book", root, 1.5f, -1f, -1f);
			// The book starts hidden, on the "Book" sorting layer.
			book.SetActive (false);
			Art (book, "book", 7f, 5f);
			book.AddComponent<SortingLayer> ().LayerName = "Book";
			manager.book = book.AddComponent<MenuBook> ();
			manager.book.levels = new SpriteRenderer[10];
			manager.book.levelOnSprites = new Sprite[10];
			manager.book.levelOffSprites = new Sprite[10];
			for (int i = 0; i < 10; i++) {
				// Two rows of five: x = -2.4 + 1.2(i % 5) and y = 0.8 - 1.6(i / 5). For i = 7 that
				// gives x 0, y -0.8.
				GameObject level = Obj ("Level" + (i + 1), book, -2.4f + 1.2f * (i % 5), 0.8f - 1.6f * (i / 5));
				manager.book.levels [i] = Art (level, "level_" + (i + 1) + "_off");
				manager.book.levelOnSprites [i] = Engine.BlankSprite ("level_" + (i + 1) + "_on");
				manager.book.levelOffSprites [i] = Engine.BlankSprite ("level_" + (i + 1) + "_off");
				level.AddComponent<BoxCollider2D> ();
				// Levels are numbered 1 to 10. The close button below uses the same component,
				// marked by isCloseBtn.
				level.AddComponent<LevelButton> ().level = i + 1;
			}
			GameObject close = Obj ("BookClose", book, 3.2f, 2.2f);
			Art (close, "close", 0.5f, 0.5f);
			close.AddComponent<BoxCollider2D> ();
			close.AddComponent<LevelButton> ().isCloseBtn = true;

			// At x -1 it continues the operator buttons' 1.5 spacing.
			GameObject kukuButton = Obj ("KukuButton", root, -1f, -3.3f);
			Art (kukuButton, "none", 1f, 0.8f);
			kukuButton.AddComponent<BoxCollider2D> ();
			MenuKukuButton menuKuku = kukuButton.AddComponent<MenuKukuButton> ();
			// Index 0 is the on sprite and index 1 is the off sprite.
			menuKuku.kukuButton = new[] { Engine.BlankSprite ("kuku_button_on"), Engine.BlankSprite ("kuku_button_off") };
			menuKuku.none = Engine.BlankSprite ("none");
			// These are the lists at index 2, the third entry of Operators.
			menuKuku.menuKakezanBattle = mondai [2].gameObject;
			menuKuku.menuKakezanKaisetsu = kaisetsu [2].gameObject;
			menuKuku.kuku = Kuku (kukuButton, 2f, 3.3f);

			GameObject bonus = Obj ("LoginBounus", root, 0f, 0f, -3f);
			bonus.SetActive (false);
			Art (bonus, "login_card", 6f, 4f);
			bonus.AddComponent<BoxCollider2D> ();
			// "stamp_close" names "Closed" at its end of 0.5.
			bonus.AddComponent<Animator> ().AddState ("stamp_close", 0.5f, (0.5f, "Closed"));
			manager.loginBounus = bonus.AddComponent<LoginBounus> ();
			// Two rows of ten: x = -2.5 + 0.5(i % 10) and y = 0.5 - (i / 10). For i = 13 that
			// gives x -1, y -0.5.
			manager.loginBounus.stamps = new SpriteRenderer[20];
			for (int i = 0; i < 20; i++)
				manager.loginBounus.stamps [i] = Art (Obj ("Stamp" + (i + 1), bonus, -2.5f + 0.5f * (i % 10), 0.5f - 1f * (i / 10)), "stamp", 0.4f, 0.4f);

			manager.noTicketDialog = Dialog ("NoTicketDialog", root, false);
			manager.noBinderDialog = Dialog ("NoBinderDialog", root, false);
			// Only this dialog gets the number text and the Use button.
			manager.useTicketDialog = Dialog ("UseTicketDialog", root, true);

			manager.info = Obj ("Info", root, -3.5f, 1f);
			Art (manager.info, "info", 4f, 2f);

			GameObject modal = Obj ("Modal", root);
			modal.SetActive (false);
			Obj ("ExitModal", modal).AddComponent<ExitModal> ();
			GameObject support = Obj ("Support", root);
			Art (support, "support", 0.8f, 0.8f);
			support.AddComponent<BoxCollider2D> ();
			ModalButton modalButton = support.AddComponent<ModalButton> ();
			modalButton.modal = modal;
			modalButton.threeSec = Obj ("ThreeSec", support, -1f, 0f);
			Art (modalButton.threeSec, "three_sec", 1f, 0.5f);
			modalButton.threeSec.SetActive (false);

			// The transition's result is not stored on the menu manager.
			Transition ();
			Camera ();
		}

		/// <summary>A ScrollRect whose content holds a VerticalLayoutGroup; inactive until an operator is picked.</summary>
		static ScrollRect List (string name, GameObject parent, float x) {
			GameObject list = Obj (name, parent, x, 1f);
			list.SetActive (false);
			ScrollRect scrollRect = list.AddComponent<ScrollRect> ();
			scrollRect.content = Obj ("Content", list).transform;
			// The layout group sits on the content, so the buttons added to it stack vertically.
			scrollRect.content.gameObject.AddComponent<VerticalLayoutGroup> ();
			return scrollRect;
		}

		static Button UIButton (string name, GameObject parent, string sprite) {
			GameObject go = Obj (name, parent);
			// The Image is added before the Button and stays on the same object.
			go.AddComponent<Image> ().sprite = Engine.BlankSprite (sprite);
			return go.AddComponent<Button> ();
		}

		/// <summary>A purchase dialog: purchase and restore take effect on release after a press held over 3 s.</summary>
		static PurchaseDialog Dialog (string name, GameObject parent, bool useTicket) {
			GameObject go = Obj (name, parent);
			go.SetActive (false);
			go.AddComponent<Image> ().sprite = Engine.BlankSprite (name.ToLower ());
			PurchaseDialog dialog = go.AddComponent<PurchaseDialog> ();
			dialog.p3sec = Obj ("P3sec", go);
			dialog.p3sec.AddComponent<Image> ().sprite = Engine.BlankSprite ("purchase_3sec");
			// Both three-second images start hidden.
			dialog.p3sec.SetActive (false);
			dialog.r3sec = Obj ("R3sec", go);
			dialog.r3sec.AddComponent<Image> ().sprite = Engine.BlankSprite ("restore_3sec");
			dialog.r3sec.SetActive (false);
			// A foreach variable is new on each pass, so each closure keeps its own isRestore.
			foreach (bool isRestore in new[] { false, true }) {
				Button button = UIButton (isRestore ? "Restore" : "Purchase", go, isRestore ? "restore" : "purchase");
				// One branch is cast to UnityAction so both branches of the conditional share that
				// type.
				button.onClick.AddListener (isRestore ? (UnityEngine.Events.UnityAction)dialog.Restore : dialog.InSubscription);
				// The press is caught on pointer down, separately from the click.
				var press = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
				press.callback.AddListener (() => dialog.OnPressed (isRestore));
				button.gameObject.AddComponent<EventTrigger> ().triggers.Add (press);
			}
			if (useTicket) {
				dialog.number = Obj ("Number", go).AddComponent<Text> ();
				UIButton ("Use", go, "use").onClick.AddListener (dialog.UseTicket);
			}
			UIButton ("Close", go, "close").onClick.AddListener (dialog.Close);
			return dialog;
		}

		/// <summary>The times table: nine pages, with left, right and close buttons sending their function up to it.</summary>
		static Kuku Kuku (GameObject parent, float x, float y) {
			GameObject go = Obj ("Kuku", parent, x, y, -2f);
			// The table starts hidden, on the "Kuku" sorting layer.
			go.SetActive (false);
			Art (go, "kuku_1", 6f, 4f);
			go.AddComponent<SortingLayer> ().LayerName = "Kuku";
			Kuku kuku = go.AddComponent<Kuku> ();
			kuku.danSprites = new Sprite[9];
			// Page n's sprite, "kuku_n", sits at index n - 1.
			for (int i = 0; i < 9; i++)
				kuku.danSprites [i] = Engine.BlankSprite ("kuku_" + (i + 1), 6f, 4f);
			// Each tuple holds a button's name, the function name it sends, and its x and y.
			foreach (var (name, function, bx, by) in new[] { ("KukuLeft", "OnLeft", -3.5f, 0f), ("KukuRight", "OnRight", 3.5f, 0f), ("KukuClose", "OnClose", 2.7f, 1.7f) }) {
				GameObject button = Obj (name, go, bx, by);
				Art (button, name.ToLower (), 0.6f, 0.6f);
				button.AddComponent<BoxCollider2D> ();
				button.AddComponent<KukuButton> ().callFunction = function;
				// Only the left and right buttons are stored on the table. The close button keeps
				// only its function name.
				if (function == "OnLeft")
					kuku.leftButton = button;
				else if (function == "OnRight")
					kuku.rightButton = button;
			}
			return kuku;
		}
	}
}
