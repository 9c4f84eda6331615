/*
 * Plays the onscreen animation on screenBlack, then activates screenTile 0.3 seconds later through
 * a coroutine.
 */
using UnityEngine;
using System.Collections;

public class MenuScreen : MonoBehaviour {
    public Animator screenBlack;
    public GameObject screenTile;

    void Awake()
    {
    }

	void Start () {
	}
	
	void Update () {

	}

    public void OnScreen()
    {
        screenBlack.Play("onscreen");
        StartCoroutine("ShowScreen");
    }

    IEnumerator ShowScreen()
    {
        yield return new WaitForSeconds(0.3f);
        screenTile.SetActive(true);
    }
}
