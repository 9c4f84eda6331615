/*
 * Drives the incentive scene. On Awake it asks WWWFileLoader to fill binder images up to Global's
 * month value, and it swaps between the incentive UI and BinderManager as binders open and close.
 * Leaving takes two steps: OnCloseIncentive starts the EMTransition, and Update loads the Menu
 * scene once its threshold reaches 1.
 */
using UnityEngine;

public class IncentiveManager : MonoBehaviour {

	public EMTransition emt;
	private bool toMenu = false;
	public GameObject incentiveUI;
	public BinderManager binderManager;
	public UnityEngine.UI.Image[] binders;
	
	void Awake() {
		WWWFileLoader wwwFileLoader = FindObjectOfType<WWWFileLoader>();
		int canShowBinderNum = Global.GetInstance().month;
		for (int i = 0; i < binders.Length; i++) {
			// Example: with month 3, images 0 to 2 get volumes 1 to 3, and the rest are left
			// untouched.
			if (i < canShowBinderNum) {
				wwwFileLoader.GetBinder(binders[i], i + 1);
			}
		}
	}

	void Start () {
		FindObjectOfType<SoundManager>().PlayBGMCalender();
	}
	
	void Update () {
		if (toMenu && emt.threshold >= 1){
			System.GC.Collect();		
			UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
		}
		// Escape only leaves the scene while no binder is open.
		if (!binderManager.gameObject.activeSelf){
			if (Input.GetKeyDown(KeyCode.Escape)){
				OnCloseIncentive();
			}
		}
	}

	public void OnCloseIncentive(){
		toMenu = true;
		emt.Play();
	}

	public void OnOpenBinder(int vol){
		incentiveUI.SetActive(false);

		if (Defines.isAppStoreGooglePlayBuild()) {
			binderManager.SetBinder(vol, 2);
		}else {
			binderManager.SetBinder(vol, 1);
		}


		binderManager.gameObject.SetActive(true);
	}

	public void OnCloseBinder(){
		binderManager.gameObject.SetActive(false);
		incentiveUI.SetActive(true);
		// When the binder closes, every big-size card in the scene is destroyed and small cards
		// stay.
		IncentiveCard[] incentiveCard = FindObjectsOfType<IncentiveCard>();
		for (int i = 0; i < incentiveCard.Length; i++) {
			if (incentiveCard[i].isBigSize){
				Destroy(incentiveCard[i].gameObject);
			}
		}
	}
}
