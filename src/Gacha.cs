/*
 * Swaps the figure's five sprite parts to their gold versions and activates the gold particle
 * effect when UseGacha receives true.
 */
using UnityEngine;

public class Gacha : MonoBehaviour {

    public SpriteRenderer head;
    public SpriteRenderer handL;
    public SpriteRenderer handR;
    public SpriteRenderer body;
    public SpriteRenderer daiza;

    public ParticleSystem goldParticle;

    public Sprite goldHead;
    public Sprite goldHandL;
    public Sprite goldHandR;
    public Sprite goldBody;
    public Sprite goldDaiza;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UseGacha(bool isGold) {
        if(isGold) {
            head.sprite = goldHead;
            handL.sprite = goldHandL;
            handR.sprite = goldHandR;
            body.sprite = goldBody;
            daiza.sprite = goldDaiza;
            // A false call changes nothing, so parts keep whatever sprites they already show.
            goldParticle.gameObject.SetActive(true);

        }
    }

}
