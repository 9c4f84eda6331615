/*
 * Wraps one enemy card object. It plays its Animator states for entering, taking damage, hiding
 * and leaving, and it keeps the enemy's remaining hit points. It reports events to parent objects
 * with SendMessageUpwards: OnEnemyAttacked one second after AttackEnemy, and OnShowParticle, which
 * BattleEnemyManager handles.
 */
using UnityEngine;
using System.Collections;

public class BattleEnemy : MonoBehaviour {
	
	private int enemyHp;

	public SpriteRenderer koma;
	public Global.OperatorType operatorType;

	private Vector3 komaTarget = new Vector3(0f, 7.8f, 0f);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowCard()
	{
		GetComponent<Animator>().Play("show_card");
	}
	
	
	public void AttackEnemy()
	{
		StartCoroutine("AttackStart");
	}
	
	IEnumerator AttackStart()
	{
		yield return new WaitForSeconds(1f);

		SendMessageUpwards("OnEnemyAttacked");
	}
	
	public void SetHp(int hp){
		enemyHp = hp;
	}
	
	/// <summary>
	/// Decrements first and then returns the new value. For example, after SetHp(2), the first call
	/// returns 1 and the second returns 0. Values keep going below zero if calls continue.
	/// </summary>
	public int Damage(){
		enemyHp--;
		return enemyHp;
	}
	
	public void PlayDamageAnimation()
	{
		GetComponent<Animator>().Play("card_damage");
	}
	
	
	public void Show()
	{
		GetComponent<Animator>().Play("battle_in_enemy");
		
	}
	
	public void Dead()
	{
		GetComponent<Animator>().Play("battle_out_enemy");
		
	}

	public void ShowParticle()
	{
		SendMessageUpwards("OnShowParticle");
	}

	public void DeleteSelf()
	{
		Destroy(gameObject);
	}

	public void Close()
	{
		GetComponent<Animator>().Play("hide_enemy");
	}

	public Sprite GetSprite()
	{
		return GetComponent<SpriteRenderer>().sprite;
	}
}
