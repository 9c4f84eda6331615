/*
 * Plays background music and sound effects from clips in a Resources folder, on an object that
 * survives scene loads. Each PlayBGM method loads a named clip and hands it to ChangeBGM, which
 * restarts the music source with it. Each effect method loads a clip and plays it once on a second
 * source, so effects can overlap with each other and with the music. PlayGachaGet also lowers the
 * music for four seconds through a coroutine, and GetWebResoucePath builds a web path for the
 * opening track chosen by build type.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// These paths keep the '.mp3' extension, and the Play methods strip it before Resources.Load,
	/// which expects a path without one.
	/// </summary>
	private const string BGM_Battle = "Sounds/battle.mp3";
	private const string BGM_BattleWait = "Sounds/battle_wait.mp3";
	private const string BGM_Calender = "Sounds/calender.mp3";
	private const string BGM_Kaisetsu = "Sounds/kaisetsu.mp3";
	private const string BGM_Lose = "Sounds/lose.mp3";
	private const string BGM_Menu = "Sounds/menu.mp3";
	private const string BGM_Opening = "Sounds/opening.mp3";
	private const string BGM_Win = "Sounds/win.mp3";
	private const string BGM_Gacha = "Sounds/gacha.mp3";

	private const string SE_01 = "Sounds/SE01.mp3";
	private const string SE_02 = "Sounds/SE02.mp3";
	private const string SE_03 = "Sounds/SE03.mp3";
	private const string SE_04 = "Sounds/SE04.mp3";
	private const string SE_05 = "Sounds/SE05.mp3";
	private const string SE_06 = "Sounds/SE06.mp3";
	private const string SE_07 = "Sounds/SE07.mp3";
	private const string SE_08 = "Sounds/SE08.mp3";
	private const string SE_09 = "Sounds/SE09.mp3";
	private const string SE_10 = "Sounds/SE10.mp3";
	private const string SE_11 = "Sounds/SE11.mp3";
	private const string SE_12 = "Sounds/SE12.mp3";
	private const string SE_13 = "Sounds/SE13.mp3";
	private const string SE_14 = "Sounds/SE14.mp3";
	private const string SE_15 = "Sounds/SE15.mp3";
	private const string SE_16 = "Sounds/SE16.mp3";
	private const string SE_17 = "Sounds/SE17.mp3";
	private const string SE_18 = "Sounds/SE18.mp3";
	private const string SE_19 = "Sounds/SE19.mp3";
	private const string SE_20 = "Sounds/SE20.mp3";
	private const string SE_21 = "Sounds/SE21.mp3";
	private const string SE_22 = "Sounds/SE22.mp3";
	private const string SE_23 = "Sounds/SE23.mp3";
	private const string SE_24 = "Sounds/SE24.mp3";
	private const string SE_25 = "Sounds/SE25.mp3";
	private const string SE_26 = "Sounds/SE26.mp3";


	/// <summary>
	/// Awake replaces this with the first AudioSource on this object, while seAudioSource keeps
	/// whatever the Inspector assigned.
	/// </summary>
	public AudioSource bgmAudioSource;
	public AudioSource seAudioSource;  

	/// <summary>
	/// A negative value means no volume is saved; ChangeBgmVolume keeps the real volume here only
	/// while the music is lowered.
	/// </summary>
	private float bgmVolume = -1f;

	void Awake(){
		// Keeps this object and its audio sources alive across scene loads, so the music goes on
		// playing.
		DontDestroyOnLoad (gameObject);

		bgmAudioSource = GetComponent<AudioSource>();
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Joins the web prefix with the opening track path and keeps its '.mp3' extension, unlike the
	/// Resources loads.
	/// </summary>
	public string GetOpeningBgmFilePath(){
		return GetWebResoucePath () + BGM_Opening;
	}

	/// <summary>
	/// Returns a host prefix with no scheme: the dev host when Debug.isDebugBuild is true, as in
	/// the editor, and otherwise the edge host.
	/// </summary>
	public string GetWebResoucePath(){
		if (Debug.isDebugBuild)
			return "//dev.contents.example/apps/numbergameweb/";
		else
			return "//edge.contents.example/apps/numbergameweb/";
	}

	public void PlayBGMBattle(){
		// 'Sounds/battle.mp3' becomes 'Sounds/battle', the Resources path of the clip; the other
		// PlayBGM methods follow the same pattern.
		AudioClip bgm = (AudioClip)Resources.Load(BGM_Battle.Replace(".mp3",string.Empty));

		ChangeBGM(bgm);
	}

	public void PlayBGMBattleWait(){
		AudioClip bgm = (AudioClip)Resources.Load(BGM_BattleWait.Replace(".mp3",string.Empty));
		ChangeBGM(bgm);
	}

	public void PlayBGMCalender(){
		AudioClip bgm = (AudioClip)Resources.Load(BGM_Calender.Replace(".mp3",string.Empty));
		ChangeBGM(bgm);
	}

	public void PlayBGMKaisetsu(){
		AudioClip bgm = (AudioClip)Resources.Load(BGM_Kaisetsu.Replace(".mp3",string.Empty));
		ChangeBGM(bgm);
	}

	public void PlayBGMLose(){
		AudioClip bgm = (AudioClip)Resources.Load(BGM_Lose.Replace(".mp3",string.Empty));
		ChangeBGM(bgm);
	}

	public void PlayBGMMenu(){
		AudioClip bgm = (AudioClip)Resources.Load(BGM_Menu.Replace(".mp3",string.Empty));
		ChangeBGM(bgm);
	}

	public void PlayBGMOpening(){
		AudioClip bgm = (AudioClip)Resources.Load(BGM_Opening.Replace(".mp3",string.Empty));
		ChangeBGM(bgm);
	}

	public void PlayBGMWin(){
		AudioClip bgm = (AudioClip)Resources.Load(BGM_Win.Replace(".mp3",string.Empty));
		ChangeBGM(bgm);
	}

	public void PlayBGMGacha(){
		AudioClip bgm = (AudioClip)Resources.Load(BGM_Gacha.Replace(".mp3",string.Empty));
		ChangeBGM(bgm);
	}


	private void ChangeBGM(AudioClip bgm){
		// Setting the clip and then calling Play starts the track from the beginning, even when
		// the same clip was already playing.
		bgmAudioSource.Stop ();
		bgmAudioSource.clip = bgm;
		bgmAudioSource.Play ();
	}

	public void PlayMenuButtonPush(){
		AudioClip se = (AudioClip)Resources.Load(SE_01.Replace(".mp3",string.Empty));
		// PlayOneShot leaves seAudioSource.clip alone, so overlapping effects all sound and the
		// music source is untouched.
		seAudioSource.PlayOneShot (se);
	}

	public void PlayMenuGearshift(){
		AudioClip se = (AudioClip)Resources.Load(SE_02.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayMenuGoNext(){
		AudioClip se = (AudioClip)Resources.Load(SE_03.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayMenuOpenMonitor(){
		AudioClip se = (AudioClip)Resources.Load(SE_04.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayMenuLight(){
		AudioClip se = (AudioClip)Resources.Load(SE_05.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayMenuSelect(){
		AudioClip se = (AudioClip)Resources.Load(SE_06.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayKaisetsuTake(){
		AudioClip se = (AudioClip)Resources.Load(SE_07.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayKaisetsuFall(){
		AudioClip se = (AudioClip)Resources.Load(SE_08.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayKaisetsuPushButton(){
		AudioClip se = (AudioClip)Resources.Load(SE_09.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayKaisetsuSelect(){
		AudioClip se = (AudioClip)Resources.Load(SE_10.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayBattlePush(){
		AudioClip se = (AudioClip)Resources.Load(SE_11.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayBattleSelect(){
		AudioClip se = (AudioClip)Resources.Load(SE_12.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayBattleAttack1(){
		AudioClip se = (AudioClip)Resources.Load(SE_13.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayBattleAttack2(){
		AudioClip se = (AudioClip)Resources.Load(SE_14.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayBattleMiss(){
		AudioClip se = (AudioClip)Resources.Load(SE_15.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayBattleMondai(){
		AudioClip se = (AudioClip)Resources.Load(SE_16.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayBattleResultCorrect(){
		AudioClip se = (AudioClip)Resources.Load(SE_17.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayBattleResultNotCorrect(){
		AudioClip se = (AudioClip)Resources.Load(SE_18.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	/// <summary>
	/// Drops the music to 0.1 for four seconds, then puts back the volume from before the first drop.
	/// </summary>
	IEnumerator ChangeBgmVolume(){
		// For example, music at 0.8 is saved and dropped to 0.1; a second gacha call two seconds
		// later stops this run before the restore, bgmVolume is still 0.8 so this check is
		// skipped, and the new run restores 0.8 four seconds later.
		if (bgmVolume < 0f)
			bgmVolume = bgmAudioSource.volume;
		bgmAudioSource.volume = 0.1f;
		yield return new WaitForSeconds(4f);
		bgmAudioSource.volume = bgmVolume;
		// Back to the negative value, so the next drop saves the current volume afresh.
		bgmVolume = -1f;
	}

	public void PlayGachaGet(){
		// A call within the four seconds starts them again.
		StopCoroutine ("ChangeBgmVolume");
		// The string overload is needed here, because StopCoroutine by name only stops coroutines
		// that were started by name.
		StartCoroutine ("ChangeBgmVolume");
		
		AudioClip se = (AudioClip)Resources.Load(SE_19.Replace(".mp3",string.Empty));
		// The effect plays at its own volume; only the music source is lowered.
		seAudioSource.PlayOneShot (se);
	}



	public void PlayPage(){
		// Like the other effect methods, this calls Resources.Load on each call, and nothing here
		// keeps the clip.
		AudioClip se = (AudioClip)Resources.Load(SE_22.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayFallGacha(){
		AudioClip se = (AudioClip)Resources.Load(SE_23.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayTapGacha(){
		AudioClip se = (AudioClip)Resources.Load(SE_24.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayCardNoise(){
		AudioClip se = (AudioClip)Resources.Load(SE_25.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

	public void PlayOutCard(){
		AudioClip se = (AudioClip)Resources.Load(SE_26.Replace(".mp3",string.Empty));
		seAudioSource.PlayOneShot (se);
	}

}
