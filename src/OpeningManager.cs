/*
 * Sequences the opening cuts. EndCut1 plays the transition and, once its threshold reaches 1,
 * activates cut2; the next frame plays it again and destroys cut1. EndCut2 plays it, then waits
 * for both a full threshold and a WebAPI user object before loading Menu.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class OpeningManager : MonoBehaviour
{
	public GameObject cut1;
	public GameObject cut2;
	public EMTransition emt;
	private enum Proc
	{
		Cut1,
		ChangeToCut2,
		Cut2,
		ToMenu
	}

	private float waitTime = 0.0f;
	private bool error = false;

	private Proc proc;
	static Action<bool> quitOnAnswer = (result) => {
			Application.Quit ();
		};

	// Use this for initialization
	void Awake ()
	{
	}

	void Start ()
	{
		Resources.UnloadUnusedAssets ();
		GC.Collect ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (this.error) {
			return;
		}

		if (cut2.activeSelf && cut1 != null) {
			this.emt.Play ();
			Destroy (this.cut1);
		} 
		if (this.proc == Proc.ChangeToCut2 && emt.threshold == 1.0f) {
			this.proc = Proc.Cut2;
			this.cut2.SetActive (true);
		}
		if (proc == Proc.ToMenu) {
			if (this.emt.threshold == 1.0f && FindObjectOfType<WebAPI> ().HasUserObject ()) {
				GC.Collect ();
				SceneManager.LoadScene ("Menu");
			} 
			this.waitTime += Time.deltaTime;
			// Only the ToMenu stage adds to waitTime. After five seconds without loading, the
			// error flag freezes Update and a dialog appears in which every answer quits the app.
			if (this.waitTime > 5.0f) {
				this.error = true;
				DialogManager.Instance.SetLabel ("はい", "いいえ", "とじる");
				DialogManager.Instance.ShowSubmitDialog ("インターネットの接続を確認してください。Android6端末をご利用の方は、端末の「設定」→「アプリ」→「ドラえもん」→「許可」を選択して「連絡先」をオンにしてください。", OpeningManager.quitOnAnswer);
			}
		}
	}

	public void EndCut1 ()
	{
		this.emt.Play ();
		this.proc = Proc.ChangeToCut2;
	}

	public void EndCut2 ()
	{
		this.emt.Play ();
		this.proc = Proc.ToMenu;
	}
}
