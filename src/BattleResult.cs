/*
 * Show activates exactly one of the two result objects and records the outcome. Releasing a touch
 * sends GoToGacha up the hierarchy if the outcome was correct, otherwise GoToMenu. Before any Show
 * call, isCorrect is false.
 */
using UnityEngine;

public class BattleResult : TouchObject {
	private bool isCorrect = false;
	public GameObject correct;
	public GameObject notCorrect;

	public override void Awake () {
	
	}

	// Use this for initialization
	public override void Start () {
	
	}
	
	// Update is called once per frame
	public override void Update () {
		
	}

	public override void OnTouchDown () {
		OnMouseDown();
	}

	public override void OnTouchDrag (Vector2 tapPoint) {
	}

	public override void OnTouchUp () {
		OnMouseUp();
	}
	
	void OnMouseDown() {
		
	}
	
	void OnMouseUp() {
		if( this.isCorrect )
		{
			SendMessageUpwards( "GoToGacha" );
		}
		else
		{
			SendMessageUpwards( "GoToMenu" );
		}
	}
	
	public void Show( bool isCorrect )
	{
		this.isCorrect = isCorrect;
		this.correct.gameObject.SetActive( isCorrect );
		this.notCorrect.gameObject.SetActive( !isCorrect );
	}
}
