/*
 * Drives the battle cards as one set over a round. SetButtonNumbers asks DoraUtil for four numbers
 * built from the answer, gives one to each card, and clears cardSelected. ShowCards then reveals
 * the cards in order. SelectCharacter sets the flag, plays the attack animation on the chosen card
 * and the close animation on the rest.
 */
using UnityEngine;
using System.Collections;

public class BattleCardTable : MonoBehaviour {

	public BattleCard[] cards;
	private bool cardSelected;

	/// <summary>
	/// Each animation array is indexed by card position, so cards must list at most four cards, in
	/// the same order as these names.
	/// </summary>
	private string[] showAnimations = {"show_nobita", "show_shizuka", "show_jaian", "show_suneo"};
	private string[] closeAnimations = {"close_nobita", "close_shizuka", "close_jaian", "close_suneo"};
	private string[] attackAnimations = {"attack_nobita", "attack_shizuka", "attack_jaian", "attack_suneo"};

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowCards() {
		StartCoroutine("__ShowCards");
	}
	
	IEnumerator __ShowCards() 
	{
		for(int i = 0; i < cards.Length; ++i) {
			yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
			// The check runs after each random 0.1 to 0.3 second wait, so a selection made
			// mid-reveal stops any card that has not been shown yet.
			if(cardSelected) {
				break;
			}
			cards[i].GetComponent<Animator>().Play(showAnimations[i]);
			
		}
	}

	public void SelectCharacter(BattleManager.Character character)
	{
		cardSelected = true;
		for(int i = 0; i < cards.Length; ++i) {
			// The card at the position equal to the Character value is treated as the chosen one.
			// This only works if the Inspector order of cards matches the enum order.
			if(i == (int)character) {
				cards[i].GetComponent<Animator>().Play(attackAnimations[i]);
			} else {
				cards[i].GetComponent<Animator>().Play(closeAnimations[i]);
			}
		}
	}

	public void SetButtonNumbers(int ans)
	{
		cardSelected = false;
		int[] list = DoraUtil.GetButtnNumbers(ans, 4);
		for(int i = 0; i < cards.Length; ++i) {
			cards[i].SetNumber(list[i]);
		}
	}
	
}
