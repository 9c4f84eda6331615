/*
 * Runs one battle of ten problems for the operator and level chosen in Global. Start builds the
 * problems, then timed coroutines show cut-ins, bring in an enemy and dim the screen.
 * OnButtonSelected checks each answer, plays an effect, damages the enemy or the player and moves
 * on to the next problem. After the tenth answer the result panel opens. EndGame then starts the
 * transition, and Update watches emt.threshold to instantiate the result or load the Menu or Gacha
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BattleManager : MonoBehaviour {
	
	
	public enum Character{
		Nobita,
		Shizuka,
		Jaian,
		Suneo
	}
	
	public EMTransition emt;
	
	
	/// <summary>
	/// Index of the current problem, from 0 to 10; it reaches 10 after the tenth answer.
	/// </summary>
	private int mondaiIndex;
	private BattleMondai mondais;
	
	public SpriteRenderer bg;
	public string[] bgNames;
	Global.OperatorType operatorType;

	public CutIn cutin;
	public SpriteRenderer blackScreen;
	public BattleFukidashi fukidashi;
	public BattleCardTable cardTable;
	public GameObject battleObject;
	public BattleEnemyManager enemyManager;
	public BattleEfect[] effects;

	public ResultManager resultManager;
	public string[] resultNames;
	bool toResult;
	bool showResult;
	bool toMenu;
	bool toGacha;

	/// <summary>
	/// Replaced in Awake by the level chosen in Global.
	/// </summary>
	int level = 5;
	
	public BattleMondai GetMondaiResult(){
		return mondais;
	}
	
	private enum EffectType{
		Hit,
		Miss
	}
	
	void Awake(){
		operatorType = Global.GetInstance().selectOperator;
		level = Global.GetInstance().selectLevel;
		bg.sprite = Resources.Load<Sprite>(bgNames[(int)operatorType]);
		FindObjectOfType<SoundManager>().PlayBGMBattle();
	}
	
	
	
	// Use this for initialization
	void Start () {
		// CreateMondai reseeds Unity's random state from Global, so the same seed yields the same
		// ten problems.
		mondais = new BattleMondai();
		mondais.CreateMondai(operatorType,level);
	
		StartCoroutine("ShowCutInDoraemon");
		StartCoroutine("ShowEnemyCutIn", 5f);
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Scene changes take priority over every other state; each frame waits here until the
		// transition threshold reaches 1.
		if(toMenu || toGacha){
			if(emt.threshold >= 1f){
				System.GC.Collect();
				SceneManager.LoadScene(toMenu ? "Menu" : "Gacha");
			}
			return;
		}
		
		if(showResult){
			return;
		}
	
		if(toResult){
			if(emt.threshold >= 1f){
				// Clearing toResult and setting showResult makes this block run only once.
				toResult = false;
				showResult = true;
				BattleResult r = Instantiate(Resources.Load<BattleResult>(resultNames[(int)operatorType]));
				r.transform.parent = this.transform;
				r.Show(mondais.IsWin(level));
			
				Destroy(resultManager.gameObject);
				
				emt.Play();
				
				if(mondais.IsWin(level)){
					FindObjectOfType<SoundManager>().PlayBGMWin();
					
					FindObjectOfType<WebAPI>().SetLevel(operatorType, level);
				}else{
					FindObjectOfType<SoundManager>().PlayBGMLose();
				}
			}
		}
	
	}
	
	public void GoToMenu(){
		// A threshold above 0 means a transition has already started, so repeated taps are
		// ignored.
		if(emt.threshold > 0f){
			return;
		}
		emt.Play();
		toMenu = true;
	}
	
	public void GoToGacha(){
		if(emt.threshold > 0f){
			return;
		}
		emt.Play();
		toGacha = true;
	}
	
	public void OnButtonSelected(Character character, int ans){
		cardTable.SelectCharacter(character);
		
		bool killEnemy = false;
		
		if(mondais.GetCorrectAnswer(mondaiIndex) == ans){
			StartCoroutine("PlayEffect", EffectType.Hit);
			// The argument is true only for the tenth problem.
			killEnemy = enemyManager.DamageEnemy(mondaiIndex + 1 >= 10);
		}else{
			StartCoroutine("PlayEffect", EffectType.Miss);
			Camera.main.GetComponent<Animator>().Play("player_damage");
		}
		// Wrong answers are stored too, so IsWin and the result screen can compare them.
		mondais.SetAnswer(mondaiIndex, ans);
		
		mondaiIndex++;
		if(mondaiIndex >= 10){
			StartCoroutine("ShowResult");
		
		}else if(!killEnemy){
		
			// When the hit killed the enemy, no next problem is scheduled here; that path
			// continues from OnDeadEnemy.
			StartCoroutine("NextMondai");
		}
			
		
	}

	IEnumerator ShowResult(){
		
		
		yield return new WaitForSeconds(2f);
	
		enemyManager.CloseEnemy();
		fukidashi.CloseMondai();
		
		yield return new WaitForSeconds(1f);
	
		StartCoroutine("ShowBlackScreen");
		battleObject.SetActive(false);
		cardTable.gameObject.SetActive(false);
		
		resultManager.gameObject.SetActive(true);
		
		
		FindObjectOfType<SoundManager>().PlayBGMBattleWait();
		
	}
	
	public void EndGame(){
		StartCoroutine("__EndGame");
	}
	
	IEnumerator __EndGame(){
		yield return new WaitForSeconds(1f);
		toResult = true;
		emt.Play();
	}

 
	public void OnDeadEnemy(){
		
		StartCoroutine("HideBlackScreen");
		fukidashi.CloseMondai();

		StartCoroutine("ShowEnemyCutIn", 3f);
		
	}
	

	IEnumerator PlayEffect(EffectType et){
		
		FindObjectOfType<SoundManager>().PlayBattleAttack1();
		
		yield return new WaitForSeconds(1f);
		// effects is indexed by EffectType, so slot 0 is the hit effect and slot 1 the miss
		// effect; both appear one second after the attack sound.
		Instantiate(effects[(int)et]);

		
		if(et == EffectType.Hit){
			enemyManager.PlayDamageAnimation();
			
			FindObjectOfType<SoundManager>().PlayBattleAttack2();
		}else{
			FindObjectOfType<SoundManager>().PlayBattleMiss();
		}
	}
	
	
	IEnumerator ShowCutInDoraemon(){
		
		yield return new WaitForSeconds(2f);
		
		cutin.ShowCutInDoraemon();
		yield return new WaitForSeconds(2f);
		
		cutin.HideCutIn();
	}
	
	
	IEnumerator ShowEnemyCutIn(float interval){
		
		// With no next enemy the coroutine ends without waiting.
		if(enemyManager.HasNext()){
			
			yield return new WaitForSeconds(interval);
			
			enemyManager.CreateEnemy(operatorType);
			yield return new WaitForSeconds(1f);
			
			
			cutin.ShowCutInEmeny(operatorType, enemyManager.GetEnemyIndex());
			
			yield return new WaitForSeconds(2f);
			
			cutin.HideCutIn();
			
			yield return new WaitForSeconds(1f);
			
			StartCoroutine("ShowBlackScreen");
			
			FindObjectOfType<BattleEnemy>().ShowCard();
		}
	}
	
	
	IEnumerator ShowBlackScreen(){
		
		// Alpha rises by 1 per second, so from 0 it reaches 0.5 in about half a second and is then
		// set to the target exactly.
		float target = 0.5f;
		Color color = blackScreen.color;
		while(color.a < target){
			color.a += Time.deltaTime;
			blackScreen.color = color;
			yield return null;
		}
		color.a = target;
		blackScreen.color = color;
	}
	
	IEnumerator HideBlackScreen(){
		Color color = blackScreen.color;
		while(color.a > 0f){
			color.a -= Time.deltaTime;
			blackScreen.color = color;
			yield return null;
		}
		color.a = 0f;
		blackScreen.color = color;
	}
	
	/// <summary>
	/// Closes the current bubble after 1 second, then after another second shows the problem at
	/// mondaiIndex, which OnButtonSelected has already advanced.
	/// </summary>
	IEnumerator NextMondai(){
		
		yield return new WaitForSeconds(1f);
		
		fukidashi.CloseMondai();
		
		yield return new WaitForSeconds(1f);
		
		SetMondai();
		fukidashi.ShowMondai();
		yield return new WaitForSeconds(0.5f);
		
	}
	
	
	public void OnEnemyAttacked(){
		SetMondai();
		fukidashi.ShowMondai();
	}
	
	public void SetMondai(){
		// The card table receives only the correct answer for the problem at mondaiIndex.
		fukidashi.SetMondai(mondais.GetLeftNumber(mondaiIndex), mondais.GetRightNumber(mondaiIndex), operatorType);
		cardTable.SetButtonNumbers(mondais.GetCorrectAnswer(mondaiIndex));
	}
	
	public void OnShowMondai(){
		cardTable.ShowCards();
	}
}
