/*
 * Plays the second opening cut as a state machine driven by Update. The time machine sprite grows
 * to a fixed size, and the title and then the characters fade in. After a set wait both fade out,
 * EndCut2 goes up the hierarchy, and the sprite keeps growing fast. Fades are coroutines started
 * by name, with the characters' fade chained after the title's.
 */
using UnityEngine;
using System.Collections;

public class OpeningCut2 : MonoBehaviour
{
	public SpriteRenderer timeMachine;
	public SpriteRenderer title;
	public GameObject koekatamarin;
	private WebAPI webAPI;

	private enum Proc
	{
		MoveToTitle,
		Wait,
		MoveToMenu
	};
	private Proc proc;
	private float waitTime = 0.0f;
	private const float timeMachineOriginalSize = 0.7f;
	private const float waitInterval = 3.0f;

	// Use this for initialization
	void Start ()
	{
		this.webAPI = FindObjectOfType<WebAPI> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (this.proc == Proc.MoveToTitle) {
			Vector3 p = this.timeMachine.transform.localScale;
			// Each axis grows by one third per second, so a sprite starting at scale 0.1 reaches
			// the 0.7 cap after 1.8 s.
			p.x += Time.deltaTime / waitInterval;
			p.y += Time.deltaTime / waitInterval;
			if (p.x >= timeMachineOriginalSize) {
				p.x = timeMachineOriginalSize;
				p.y = timeMachineOriginalSize;
				this.proc = Proc.Wait;
				StartCoroutine ("ShowTitle");
			}
			this.timeMachine.transform.localScale = p;
		} else if (this.proc == Proc.Wait) {
			// waitTime is checked before it is increased, so the hide step runs on the first frame
			// after three seconds have built up.
			if (this.waitTime >= waitInterval) {
				StartCoroutine ("HideTitle");
				StartCoroutine ("HideKoekatamarin");
				this.proc = Proc.MoveToMenu;
				SendMessageUpwards ("EndCut2");
			}
			this.waitTime += Time.deltaTime;
		} else if (this.proc == Proc.MoveToMenu) {
			Vector3 p = this.timeMachine.transform.localScale;
			p.x += Time.deltaTime * 4;
			p.y += Time.deltaTime * 4;
			this.timeMachine.transform.localScale = p;
		}
	}

	IEnumerator ShowTitle ()
	{
		Color c = this.title.color;
		while (c.a < 1.0f) {
			yield return null;
			c.a += Time.deltaTime * 3;
			this.title.color = c;
		}
		c.a = 1.0f;
		this.title.color = c;
		StartCoroutine ("ShowKoekatamarin");
	}

	IEnumerator ShowKoekatamarin ()
	{
		SpriteRenderer[] sprites = this.koekatamarin.GetComponentsInChildren<SpriteRenderer> ();
		// Alpha is set before it is raised, so the first tint applied is fully transparent white,
		// replacing any earlier tint on every child sprite.
		Color c = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		while (c.a < 1.0f) {
			yield return null;
			foreach (SpriteRenderer sr in sprites) {
				sr.color = c;
			}
			c.a += Time.deltaTime;
		}

		c.a = 1.0f;
		foreach (SpriteRenderer sr in sprites) {
			sr.color = c;
		}
	}

	IEnumerator HideTitle ()
	{
		Color c = this.title.color;
		while (c.a > 0.0f) {
			yield return null;
			c.a -= Time.deltaTime * 3;
			this.title.color = c;
		}
	}

	IEnumerator HideKoekatamarin ()
	{
		SpriteRenderer[] sprites = this.koekatamarin.GetComponentsInChildren<SpriteRenderer> ();
		Color c = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		while (c.a > 0.0f) {
			yield return null;
			foreach (SpriteRenderer sr in sprites) {
				sr.color = c;
			}
			c.a -= Time.deltaTime;
		}
	}

}
