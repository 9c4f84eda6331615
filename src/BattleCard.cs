/*
 * Handles one tappable answer card in battle. A touch down plays a push sound. A touch up reports
 * this card's character and number to BattleManager, plays a select sound and turns off the
 * BoxCollider2D of every BattleCard, so only the first tap in a round counts. SetNumber turns this
 * card's collider back on, so the next round accepts taps only after it runs.
 */
using UnityEngine;

public class BattleCard : TouchObject {
	
	private int number;
	public NumberSprite ns;
	public BattleManager.Character character;
	public ParticleSystem particle;

	public override void Awake(){}

	// Use this for initialization
	public override void Start () {
	}
	
	// Update is called once per frame
	public override void Update () {
	
	}


	public override void OnTouchDown ()
	{
		OnMouseDown ();
	}
	public override void OnTouchDrag (Vector2 tapPoint)
	{
	}
	public override void OnTouchUp ()
	{	
		OnMouseUp ();
	}

	private void OnMouseDown() {
		FindObjectOfType<SoundManager> ().PlayBattlePush ();
	}
	
	private void OnMouseUp() 
	{
		FindObjectOfType<BattleManager>().OnButtonSelected(character, number);
		FindObjectOfType<SoundManager> ().PlayBattleSelect ();
		DisableTap();
	}

	private void DisableTap()
	{
		BattleCard[] cards = FindObjectsOfType<BattleCard> ();
		foreach(BattleCard c in cards) {
		   c.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	
	public void SetNumber(int n) {
		number = n;
		ns.SetNumber(n);
		GetComponent<BoxCollider2D>().enabled = true;
	}
	
	public void ShowParticle() {
		particle.gameObject.SetActive(true);
	}
	
	public void HideParticle() {
		
	}
}
