/*
 * Creates the enemies for one operator type one at a time, up to three, and tracks which one is
 * current. CreateEnemy loads a prefab from Resources, sets its hit points and parents it here, so
 * its SendMessageUpwards calls reach OnShowParticle. When DamageEnemy drops the hit points to
 * zero, WaitForDead advances enemyIndex after a delay. HasNext tells the caller whether another
 * CreateEnemy is due.
 */
using UnityEngine;
using System.Collections;

public class BattleEnemyManager : MonoBehaviour {

	/// <summary>
	/// Indexed by the int value of Global.OperatorType. Each entry is a path prefix completed with
	/// a 1-based enemy number.
	/// </summary>
	private readonly string[] enemyNames = { "Enemys/battle_enemy_add_",
											"Enemys/battle_enemy_sub_", 
											"Enemys/battle_enemy_mul_",
											"Enemys/battle_enemy_div_"};
	/// <summary>
	/// Hit points for the first, second and third enemy. Its length matches the limit of 3 in
	/// HasNext.
	/// </summary>
	private readonly int[] enemyHpList = {2, 3, 5}; 

	private Global.OperatorType opeType;
	private BattleEnemy currentEnemy;

	public ParticleSystem[] deadParticles;

	private int enemyIndex = 0;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CreateEnemy(Global.OperatorType operatorType) {
		opeType = operatorType;
		// The path is built from the prefix and the number. For example, an operator whose int
		// value is 0 with enemyIndex 0 loads "Enemys/battle_enemy_add_1".
		currentEnemy = Instantiate(Resources.Load<BattleEnemy>(enemyNames[(int)opeType] + (enemyIndex + 1)));
		
		currentEnemy.SetHp(enemyHpList[enemyIndex]);
		currentEnemy.transform.parent = transform;

		currentEnemy.Show();
	}
	
	public bool DamageEnemy(bool isLast)
	{
		// When isLast is true, short-circuit evaluation skips Damage, so the hit points stay
		// unchanged and the method returns false. Otherwise it returns true only on the hit that
		// brings the hit points to exactly 0. For example, with 3 HP that is the third hit.
		if(!isLast && currentEnemy.Damage() == 0){
			StartCoroutine("WaitForDead");
			return true;
		} else {
			return false;
		}
	}
	
	IEnumerator WaitForDead()
	{
		// The exit animation, the index advance and OnDeadEnemy all wait two seconds after the
		// killing hit.
		yield return new WaitForSeconds(2f);
		currentEnemy.Dead ();
		// The index is advanced only here. The next CreateEnemy therefore loads the following
		// prefab and hit points.
		++enemyIndex;
		SendMessageUpwards("OnDeadEnemy");
	}
	
	public void OnShowParticle()
	{
		for(int i = 0; i < deadParticles.Length; ++i) {
			deadParticles[i].Play();
		}
	}
	
	public void OnEnemyDelete()
	{
	}
	
	public int GetEnemyIndex() {
		return enemyIndex;
	}

	public bool HasNext() {
		return enemyIndex < 3;
	}
	
	public void PlayDamageAnimation()
	{
		currentEnemy.PlayDamageAnimation();
	}
	
	public void CloseEnemy() {
		currentEnemy.Close ();
	}
	
	public Sprite[] GetAllEnemySprites()
	{
		// Briefly instantiates each of the three prefabs for the current opeType to read its
		// sprite, then destroys it. opeType is set by CreateEnemy.
		Sprite[] list = new Sprite[3];

		for(int i = 0; i < list.Length; ++i) {
			BattleEnemy be = Instantiate(Resources.Load<BattleEnemy>(enemyNames[(int)opeType] + (i + 1)));
			list[i] = be.GetSprite();
			Destroy(be.gameObject);
		}

		return list;
	}
}
