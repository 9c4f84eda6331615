/*
 * Steps through the comic panels. Each OnNextKoma activates the next panel, or at the final index
 * starts the EMTransition, and the Menu scene loads once it completes. The tap-finger hint appears
 * after three seconds without a tap on a non-game panel.
 */
using UnityEngine;

public class KaisetsuKomaManager : MonoBehaviour {
	
	public EMTransition emt;

	public GameObject tapFinger;

	private int komaIndex = 0;

	public KaisetsuKoma[] komas;
	private bool toMenu = false;

	private bool isCorrect = false;
	private float time = 0f;

	void Awake () {
		FindObjectOfType<SoundManager>().PlayBGMKaisetsu();
	}

	void Start () {
	}

	void Update () {
		time += Time.deltaTime;
		if (time > 3f && !tapFinger.activeSelf && !komas[komaIndex].isGame){
			tapFinger.SetActive(true);
		}
		if (toMenu && emt.threshold == 1) {
			System.GC.Collect();	
			UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
		}
	}

	public void OnNextKoma(){
		// A correct answer has already advanced the index by two through OnCorrect, so that route
		// ends at index 7 and the other ends at 5.
		if (!isCorrect && komaIndex == 5 || isCorrect && komaIndex == 7) {
			toMenu = true;
			emt.Play();
		}else{
			komaIndex++;
			komas[komaIndex].gameObject.SetActive(true);
		}
		OnTap ();
	}

	public void OnTap(){
		time = 0f;
		tapFinger.SetActive(false);
	}

	public void OnCorrect(){
		komaIndex += 2;
		isCorrect = true;
	}

	public void ShowFinger(){
		tapFinger.SetActive(true);
	}

	public void HideFinger(){
		if(!Defines.isDKids()) Debug.Log(">> HideFinger");
		tapFinger.SetActive(false);
	}

}
