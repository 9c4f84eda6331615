using UnityEngine;

public class BattleEfect : MonoBehaviour {

	public bool isMiss;

	public Sprite[] hitEffects;
	public SpriteRenderer hitSpriteRenderer;


	/// <summary>
	/// A hit effect shows one random sprite, since the int Range excludes its upper bound. A miss
	/// effect destroys itself once it leaves the screen.
	/// </summary>
	void Awake(){
		if(!isMiss) {
			hitSpriteRenderer.sprite = hitEffects[UnityEngine.Random.Range(0, hitEffects.Length)];
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnBecameInvisible(){
		if(isMiss){
			Destroy(gameObject);
		}
	}

	public void DeleteSelf() {
		Destroy(gameObject);
	}
	
}
