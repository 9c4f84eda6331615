// The host's part of the Battle and Gacha scenes and the prefabs they load: the objects their
// scripts look up or bind, wired as the scenes' inspector would, with blank placeholder art. A
// prefab whose clip plays at once has that state started before it becomes a prefab, so each copy
// plays it from its first frame.
using System.Linq;
using UnityEngine;

namespace Example {

	public static partial class Scenes {
		/// <summary>
		/// Index i here must match BattleManager.Character: each card casts its index to that enum,
		/// and the same index builds the card's object name, its art name and its three state
		/// names.
		/// </summary>
		static readonly string[] Characters = { "nobita", "shizuka", "jaian", "suneo" };

		/// <summary>
		/// Registers, for each operator, a background sprite, a result object and three enemy
		/// objects under paths that the manager's bgNames and resultNames arrays hold; then builds
		/// the scene's own objects under one root and binds them to the manager's fields.
		/// </summary>
		static void Battle () {
			GameObject root = Obj ("Battle");
			BattleManager manager = root.AddComponent<BattleManager> ();
			manager.bgNames = new string[4];
			manager.resultNames = new string[4];
			// Index i follows Operators and is cast to Global.OperatorType for the enemies. For i
			// = 1, op is "sub": bgNames[1] is "Battle/bg_sub", resultNames[1] is
			// "Battle/result_sub", and the enemies are "Enemys/battle_enemy_sub_1" to "_3".
			for (int i = 0; i < 4; i++) {
				string op = Operators [i].ToLower ();
				manager.bgNames [i] = "Battle/bg_" + op;
				// 17.8 by 10 is the screen-wide size that this file reuses for the black screen
				// and for the full-screen colliders.
				Resources.Register (manager.bgNames [i], Engine.BlankSprite ("bg_" + op, 17.8f, 10f));
				manager.resultNames [i] = "Battle/result_" + op;
				Resources.Register (manager.resultNames [i], Result (op));
				for (int n = 1; n <= 3; n++)
					Resources.Register ("Enemys/battle_enemy_" + op + "_" + n, Enemy (op, n, (Global.OperatorType)i));
			}
			// Starts on the "none" sprite at z 5, while the results, black screen and cut-in sit
			// at -1, -2 and -3.
			manager.bg = Art (Obj ("Bg", root, 0f, 0f, 5f), "none", 17.8f, 10f);

			GameObject enemies = Obj ("EnemyManager", root);
			manager.enemyManager = enemies.AddComponent<BattleEnemyManager> ();
			manager.enemyManager.deadParticles = new ParticleSystem[2];
			// Two particles, with x = -1 + 2i: i = 0 gives -1 and i = 1 gives 1, both at y 1.5.
			for (int i = 0; i < 2; i++)
				manager.enemyManager.deadParticles [i] = Obj ("DeadParticle" + (i + 1), enemies, -1f + 2f * i, 1.5f).AddComponent<ParticleSystem> ();

			manager.battleObject = Obj ("BattleObject", root);
			GameObject bubble = Obj ("Fukidashi", manager.battleObject, -4f, 3.3f, -1f);
			// The fifth argument of Art is the alpha that Digits also passes through. The bubble,
			// its operator and both of its numbers all start at 0.
			Art (bubble, "fukidashi", 5f, 2f, 0f);
			manager.fukidashi = bubble.AddComponent<BattleFukidashi> ();
			manager.fukidashi.nsL = Digits ("Left", bubble, -1.5f, 0f, 0f);
			manager.fukidashi.operatorSpriteRenderer = Art (Obj ("Operator", bubble), "op_add", 0.6f, 0.6f, 0f);
			// Ordered as Operators, so index k is the sprite for Global.OperatorType k.
			manager.fukidashi.operatorSprites = OperatorSprites ();
			manager.fukidashi.nsR = Digits ("Right", bubble, 1.5f, 0f, 0f);

			GameObject table = Obj ("CardTable", root, 0f, -3.3f, -1f);
			manager.cardTable = table.AddComponent<BattleCardTable> ();
			manager.cardTable.cards = new BattleCard[4];
			for (int i = 0; i < 4; i++) {
				// Upper-cases only the first letter of the character name to form the object name.
				string name = char.ToUpper (Characters [i] [0]) + Characters [i].Substring (1);
				// x = -5.4 + 3.6i puts the four cards at -5.4, -1.8, 1.8 and 5.4, centred on the
				// table.
				GameObject go = Obj (name, table, -5.4f + 3.6f * i, 0f);
				Art (go, "card_" + Characters [i], 2.4f, 2.8f);
				// The collider starts disabled, so the card takes no touch until something enables
				// it.
				go.AddComponent<BoxCollider2D> ().enabled = false;
				Animator animator = go.AddComponent<Animator> ();
				// Each card gets its own "show_", "close_" and "attack_" states, suffixed with its
				// character name.
				foreach (string state in new[] { "show_", "close_", "attack_" })
					animator.AddState (state + Characters [i], 0.3f);
				BattleCard card = manager.cardTable.cards [i] = go.AddComponent<BattleCard> ();
				card.character = (BattleManager.Character)i;
				card.ns = Digits ("Number", go, 0f, -0.4f);
				card.particle = Particle (go, "Card");
			}

			// Full-screen black at alpha 0.
			manager.blackScreen = Art (Obj ("BlackScreen", root, 0f, 0f, -2f), "black", 17.8f, 10f, 0f);

			GameObject cutinObject = Obj ("CutIn", root, 0f, 0f, -3f);
			manager.cutin = cutinObject.AddComponent<CutIn> ();
			manager.cutin.doraemonCutIn = Obj ("DoraemonCutIn", cutinObject);
			// The enemy cut-in's backdrop is flipped and this one's is not.
			Backdrop (manager.cutin.doraemonCutIn, false);
			Art (Obj ("Doraemon", manager.cutin.doraemonCutIn), "cutin_doraemon", 6f, 4f);
			manager.cutin.enemyCutIn = Obj ("EnemyCutIn", cutinObject);
			Backdrop (manager.cutin.enemyCutIn, true);
			manager.cutin.enemyCharactorSpriteRenderer = Art (Obj ("Enemy", manager.cutin.enemyCutIn, 2.5f, 0f), "none", 4f, 4f);
			manager.cutin.enemyTextSpriteRenderer = Art (Obj ("Text", manager.cutin.enemyCutIn, -3.5f, 0f), "none", 4f, 1f);
			// Both cut-ins are switched off only after their children are built.
			manager.cutin.doraemonCutIn.SetActive (false);
			manager.cutin.enemyCutIn.SetActive (false);
			// Eight sets of three sprites. Sets 0 to 3 are enemy art and sets 4 to 7 are text art,
			// each in Operators order through i % 4. For i = 5 the set is "cutin_text_sub_1" to
			// "_3".
			Sprite[][] cutinSprites = new Sprite[8][];
			for (int i = 0; i < 8; i++)
				cutinSprites [i] = Enumerable.Range (1, 3).Select (n => Engine.BlankSprite ("cutin_" + (i < 4 ? "enemy_" : "text_") + Operators [i % 4].ToLower () + "_" + n)).ToArray ();
			// The field order below must keep the same Operators order as the sets.
			manager.cutin.tashizanEnemySprites = cutinSprites [0];
			manager.cutin.hikizanEnemySprites = cutinSprites [1];
			manager.cutin.kakezanEnemySprites = cutinSprites [2];
			manager.cutin.warizanEnemySprites = cutinSprites [3];
			manager.cutin.tashizanTextSprites = cutinSprites [4];
			manager.cutin.hikizanTextSprites = cutinSprites [5];
			manager.cutin.kakezanTextSprites = cutinSprites [6];
			manager.cutin.warizanTextSprites = cutinSprites [7];

			// Index 0 is the hit effect and index 1 is the miss effect.
			manager.effects = new[] { HitEffect (), MissEffect () };

			GameObject results = Obj ("ResultManager", root, 0f, 0f, -1f);
			// The result list is built inactive.
			results.SetActive (false);
			manager.resultManager = results.AddComponent<ResultManager> ();
			manager.resultManager.enemys = new SpriteRenderer[3];
			for (int i = 0; i < 3; i++)
				manager.resultManager.enemys [i] = Art (Obj ("Enemy" + (i + 1), results, 6f, 3f - 3f * i), "none", 0.5f, 0.5f);
			ResultAnswers answers = Obj ("ResultAnswers", results).AddComponent<ResultAnswers> ();
			// Ten inactive rows, with y = 4.2 - 0.9i, running from 4.2 down to -3.9.
			answers.answers = new ResultAnswer[10];
			for (int i = 0; i < 10; i++) {
				GameObject go = Obj ("Row" + (i + 1), answers.gameObject, -3f, 4.2f - 0.9f * i);
				go.SetActive (false);
				ResultAnswer row = answers.answers [i] = go.AddComponent<ResultAnswer> ();
				row.nsL = Digits ("Left", go, -2f, 0f);
				row.operatorRenderer = Art (Obj ("Operator", go, -1f, 0f), "op_add", 0.4f, 0.4f);
				row.operatorSprites = OperatorSprites ();
				row.nsR = Digits ("Right", go, 0f, 0f);
				row.nsAnswer = Digits ("Answer", go, 1.5f, 0f);
				row.resultRenderer = Art (Obj ("Mark", go, 3f, 0f), "none", 0.6f, 0.6f);
				// Each row's mark starts hidden. It has two sprites for a correct answer and two
				// for a wrong one.
				row.resultRenderer.gameObject.SetActive (false);
				row.correctSprites = new[] { Engine.BlankSprite ("right_1"), Engine.BlankSprite ("right_2") };
				row.notCorrectSprites = new[] { Engine.BlankSprite ("wrong_1"), Engine.BlankSprite ("wrong_2") };
			}

			manager.emt = Transition ();
			// In this scene the camera itself carries a "player_damage" state.
			Camera ().AddComponent<Animator> ().AddState ("player_damage", 0.3f);
		}

		/// <summary>A NumberSprite: N1 for one digit, N2_10 and N2_1 for two, from the sprites "0".."9".</summary>
		static NumberSprite Digits (string name, GameObject parent, float x, float y, float alpha = 1f) {
			GameObject go = Obj (name, parent, x, y);
			NumberSprite ns = go.AddComponent<NumberSprite> ();
			// Index n holds the sprite named after digit n, so a digit value picks its sprite
			// directly.
			ns.numberSprites = Enumerable.Range (0, 10).Select (n => Engine.BlankSprite (n.ToString (), 0.4f, 0.6f)).ToArray ();
			ns.n1 = Art (Obj ("N1", go), "0", 0.4f, 0.6f, alpha);
			ns.n2_10 = Art (Obj ("N2_10", go, -0.2f, 0f), "0", 0.4f, 0.6f, alpha);
			ns.n2_1 = Art (Obj ("N2_1", go, 0.2f, 0f), "0", 0.4f, 0.6f, alpha);
			// Only the single-digit renderer starts active. The tens and units renderers, at x
			// -0.2 and 0.2, wait hidden.
			ns.n2_10.gameObject.SetActive (false);
			ns.n2_1.gameObject.SetActive (false);
			return ns;
		}

		static Sprite[] OperatorSprites () {
			// Same order as Operators, and so as Global.OperatorType.
			return Operators.Select (o => Engine.BlankSprite ("op_" + o.ToLower (), 0.6f, 0.6f)).ToArray ();
		}

		/// <summary>An inactive particle system whose renderer AddSortingLayer puts on the layer.</summary>
		static ParticleSystem Particle (GameObject parent, string layer) {
			GameObject go = Obj ("Particle", parent, 0f, 0f, -0.5f);
			// The object is made inactive before its components are added.
			go.SetActive (false);
			go.AddComponent<Renderer> ();
			AddSortingLayer sorting = go.AddComponent<AddSortingLayer> ();
			sorting.sortingLayerName = layer;
			// Order 1 on the given layer: "Card" for battle cards and "Gacha" for the machine.
			sorting.sortingLayerOrder = 1;
			return go.AddComponent<ParticleSystem> ();
		}

		/// <summary>A cut-in's scrolling backdrop: a mesh whose material CutInBack scrolls.</summary>
		static void Backdrop (GameObject cutin, bool flip) {
			// At z 1, behind the cut-in's own art.
			GameObject go = Obj ("Back", cutin, 0f, 0f, 1f);
			CutInBack back = go.AddComponent<CutInBack> ();
			// CutInBack gets the material of the MeshRenderer added on the same object.
			back.material = go.AddComponent<MeshRenderer> ().material;
			back.flip = flip;
		}

		static GameObject Enemy (string op, int n, Global.OperatorType type) {
			// Built with no parent, because it is registered rather than placed in the scene.
			// Unlike the effects, no state is played here.
			GameObject go = Obj ("battle_enemy_" + op + "_" + n, null, 0f, 1.2f);
			Art (go, "enemy_" + op + "_" + n, 3f, 3f);
			go.AddComponent<BattleEnemy> ().operatorType = type;
			Animator animator = go.AddComponent<Animator> ();
			animator.AddState ("battle_in_enemy", 1f);
			// Each tuple pairs a time within the state with a name. "show_card" lasts 1 and names
			// "AttackEnemy" at 1.
			animator.AddState ("show_card", 1f, (1f, "AttackEnemy"));
			animator.AddState ("card_damage", 0.5f);
			// Names "ShowParticle" halfway through and "DeleteSelf" at the state's full length of
			// 1.
			animator.AddState ("battle_out_enemy", 1f, (0.5f, "ShowParticle"), (1f, "DeleteSelf"));
			animator.AddState ("hide_enemy", 0.5f);
			return go;
		}

		/// <summary>The result shown after the list: a screen-wide collider, the win and the loss picture.</summary>
		static GameObject Result (string op) {
			GameObject go = Obj ("BattleResult", null, 0f, 0f, -5f);
			// The collider covers the whole 17.8 by 10 screen, and both pictures start active.
			go.AddComponent<BoxCollider2D> ().size = new Vector2 (17.8f, 10f);
			BattleResult result = go.AddComponent<BattleResult> ();
			result.correct = Obj ("Correct", go);
			Art (result.correct, "result_" + op + "_correct", 8f, 4f);
			result.notCorrect = Obj ("NotCorrect", go);
			Art (result.notCorrect, "result_" + op + "_not_correct", 8f, 4f);
			return go;
		}

		static BattleEfect HitEffect () {
			GameObject go = Obj ("HitEffect", null, 0f, 1.2f, -2f);
			BattleEfect hit = go.AddComponent<BattleEfect> ();
			hit.hitSpriteRenderer = Art (go, "none", 3f, 3f);
			// Three hit sprites, "hit_1" to "hit_3", at the same 3 by 3 size as the renderer.
			hit.hitEffects = Enumerable.Range (1, 3).Select (n => Engine.BlankSprite ("hit_" + n, 3f, 3f)).ToArray ();
			Animator animator = go.AddComponent<Animator> ();
			// "DeleteSelf" is named at 0.5, the state's full length.
			animator.AddState ("hit", 0.5f, (0.5f, "DeleteSelf"));
			animator.Play ("hit");
			return Engine.MakePrefab (hit);
		}

		/// <summary>The miss flies up past the enemy and off the screen, where it destroys itself.</summary>
		static BattleEfect MissEffect () {
			GameObject go = Obj ("MissEffect", null, 0f, -1f, -2f);
			Art (go, "miss", 2f, 1f);
			BattleEfect miss = go.AddComponent<BattleEfect> ();
			// Only the miss sets isMiss. Only the hit gets a sprite renderer field and hit
			// sprites.
			miss.isMiss = true;
			Animator animator = go.AddComponent<Animator> ();
			animator.AddState ("miss", 0.5f);
			// Starts at y -1 and moves up by 8 units over the 0.5 state.
			animator.AddMotion ("miss", new Vector3 (0f, 8f, 0f));
			animator.Play ("miss");
			return Engine.MakePrefab (miss);
		}

		static void Gacha () {
			GameObject machine = Obj ("GachaMachine", null, 0f, 0.8f, 1f);
			Gacha gacha = machine.AddComponent<Gacha> ();
			gacha.head = Art (Obj ("Head", machine, 0f, 2f), "gacha_head", 4f, 2f);
			// Each part keeps its normal art on a renderer and a gold sprite of the same size
			// beside it, so a swap keeps the part's dimensions.
			gacha.goldHead = Engine.BlankSprite ("gacha_head_gold", 4f, 2f);
			gacha.handL = Art (Obj ("HandL", machine, -2.6f, 0f), "gacha_hand_l", 1f, 1.5f);
			gacha.goldHandL = Engine.BlankSprite ("gacha_hand_l_gold", 1f, 1.5f);
			gacha.handR = Art (Obj ("HandR", machine, 2.6f, 0f), "gacha_hand_r", 1f, 1.5f);
			gacha.goldHandR = Engine.BlankSprite ("gacha_hand_r_gold", 1f, 1.5f);
			gacha.body = Art (Obj ("Body", machine), "gacha_body", 4f, 2.5f);
			gacha.goldBody = Engine.BlankSprite ("gacha_body_gold", 4f, 2.5f);
			gacha.daiza = Art (Obj ("Daiza", machine, 0f, -2.4f), "gacha_daiza", 5f, 1f);
			gacha.goldDaiza = Engine.BlankSprite ("gacha_daiza_gold", 5f, 1f);
			gacha.goldParticle = Particle (machine, "Gacha");

			GameObject root = Obj ("GachaManager");
			// The same full-screen collider is also handed to the manager as boxCollider2D.
			BoxCollider2D collider = root.AddComponent<BoxCollider2D> ();
			collider.size = new Vector2 (17.8f, 10f);
			// "open_gacha" lasts 2 and names "OnGetCard" at its end.
			root.AddComponent<Animator> ().AddState ("open_gacha", 2f, (2f, "OnGetCard"));
			GachaManager manager = root.AddComponent<GachaManager> ();
			manager.boxCollider2D = collider;
			manager.guide = Obj ("Guide", root, 4f, -3.5f);
			Art (manager.guide, "gacha_guide", 3f, 1f);
			manager.pocketFront = Obj ("PocketFront", root, 0f, -1f, -3f);
			Art (manager.pocketFront, "pocket_front", 2f, 1f);
			// The pocket front starts hidden at z -3, in front of the card at -2.
			manager.pocketFront.SetActive (false);
			GameObject suzu = Obj ("Suzu", root, 0f, -3.6f, -1f);
			Art (suzu, "suzu", 1f, 1f);
			// The bell has a collider of its own, separate from the root's full-screen one.
			suzu.AddComponent<BoxCollider2D> ();
			suzu.AddComponent<GachaSuzu> ();

			GameObject card = Obj ("GachaCard", null, 0f, 1f, -2f);
			GachaCard gachaCard = card.AddComponent<GachaCard> ();
			gachaCard.front = Obj ("Front", card).AddComponent<SpriteRenderer> ();
			// The back sits 0.1 behind the front.
			gachaCard.back = Obj ("Back", card, 0f, 0f, 0.1f).AddComponent<SpriteRenderer> ();
			Animator animator = card.AddComponent<Animator> ();
			// "get_card" lasts 3 and names "OnClosePocketFront" at 0.5 and "OnEndGacha" at 2.5.
			animator.AddState ("get_card", 3f, (0.5f, "OnClosePocketFront"), (2.5f, "OnEndGacha"));
			animator.Play ("get_card");
			manager.gachaCardPrefab = Engine.MakePrefab (gachaCard);

			manager.emt = Transition ();
			// Unlike the Battle camera, this camera gets no animator.
			Camera ();
		}
	}
}
