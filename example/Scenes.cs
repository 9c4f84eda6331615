// The host's part of the scenes: each builds, in code, the objects that Unity would load from the
// project's scene, with blank placeholder art named after what it shows.
using UnityEngine;

namespace Example {

	public static partial class Scenes {
		public static void Register () {
			Engine.RegisterScene ("Splash", Splash);
			Engine.RegisterScene ("Opening_Title", OpeningTitle);
			Engine.RegisterScene ("Menu", Menu);
			Engine.RegisterScene ("Incentive", Incentive);
			RegisterKaisetsu ();
			Engine.RegisterScene ("Battle", Battle);
			Engine.RegisterScene ("Gacha", Gacha);
		}

		/// <summary>
		/// SetParent keeps local values, so x, y and z are relative to the parent. For a root
		/// object they are world coordinates.
		/// </summary>
		static GameObject Obj (string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f) {
			var go = new GameObject (name);
			if (parent != null)
				go.transform.SetParent (parent.transform, false);
			go.transform.localPosition = new Vector3 (x, y, z);
			return go;
		}

		/// <summary>
		/// The sprite is white, tinted with the given alpha. Alpha 0 leaves it in place but unseen
		/// until something raises it.
		/// </summary>
		static SpriteRenderer Art (GameObject go, string sprite, float width = 1f, float height = 1f, float alpha = 1f) {
			SpriteRenderer sr = go.AddComponent<SpriteRenderer> ();
			sr.sprite = Engine.BlankSprite (sprite, width, height);
			sr.color = new Color (1f, 1f, 1f, alpha);
			return sr;
		}

		static GameObject Camera () {
			GameObject go = Obj ("Main Camera", null, 0f, 0f, -10f);
			// The MainCamera tag lets Camera.main find this camera, which Player uses to turn
			// positions into screen points.
			go.tag = "MainCamera";
			go.AddComponent<Camera> ();
			return go;
		}

		static EMTransition Transition () {
			return Obj ("EMTransition").AddComponent<EMTransition> ();
		}

		static void Splash () {
			Camera ();
			Obj ("SplashManager").AddComponent<SplashManager> ();
			Obj ("SELibListener").AddComponent<SELibListener> ();
			Obj ("WebAPI").AddComponent<WebAPI> ();
			GameObject sound = Obj ("SoundManager");
			sound.AddComponent<AudioSource> ();
			// These are two separate AudioSources; the second is the one handed to seAudioSource.
			sound.AddComponent<SoundManager> ().seAudioSource = sound.AddComponent<AudioSource> ();
			Obj ("WWWFileLoader").AddComponent<WWWFileLoader> ();
			Obj ("PurchaseAPI").AddComponent<PurchaseAPI> ();
			Obj ("ApplicationManager").AddComponent<ApplicationManager> ();
		}

		static void OpeningTitle () {
			GameObject camera = Camera ();
			camera.AddComponent<UnityStandardAssets.ImageEffects.Vortex> ();
			camera.AddComponent<VortexCameraController> ();
			EMTransition emt = Transition ();
			GameObject opening = Obj ("Opening");
			// Opening is built inactive, so in Unity its components' Awake and Start wait until it
			// is activated, by which time emt and the cuts are set.
			opening.SetActive (false);
			OpeningManager manager = opening.AddComponent<OpeningManager> ();
			manager.emt = emt;

			manager.cut1 = Obj ("Cut1", opening);
			OpeningCut1 cut1 = manager.cut1.AddComponent<OpeningCut1> ();
			cut1.timeMachine = Art (Obj ("TimeMachine", manager.cut1, 4f, 2f), "time_machine", 3f, 2f);

			manager.cut2 = Obj ("Cut2", opening);
			manager.cut2.SetActive (false);
			OpeningCut2 cut2 = manager.cut2.AddComponent<OpeningCut2> ();
			cut2.timeMachine = Art (Obj ("TimeMachine", manager.cut2), "time_machine", 3f, 2f);
			// Zero scale hides the time machine and shrinks its bounds to nothing.
			cut2.timeMachine.transform.localScale = new Vector3 (0f, 0f, 1f);
			cut2.title = Art (Obj ("Title", manager.cut2, 0f, 2.5f), "title", 6f, 1.5f, 0f);
			cut2.koekatamarin = Obj ("Koekatamarin", manager.cut2);
			for (int i = 1; i <= 3; i++)
				Art (Obj ("Balloon" + i, cut2.koekatamarin, -4f + 2f * i, -3f), "balloon_" + i, 1f, 1.5f, 0f);

			// The start button is a root object, not under Opening, so it stays active and
			// tappable while Opening is off.
			GameObject start = Obj ("OpeningStartButton", null, 0f, -3f);
			Art (start, "start");
			start.AddComponent<BoxCollider2D> ();
			OpeningStartButton button = start.AddComponent<OpeningStartButton> ();
			button.opening = opening;
			button.off = Engine.BlankSprite ("start_off");
		}
	}
}
