/*
 * Reveals the stored battle answers row by row. Two seconds after Awake it reads the problems from
 * BattleManager. For each row it fills and activates the row, shows its mark with a sound half a
 * second later, then waits another half second.
 */
using UnityEngine;
using System.Collections;

public class ResultAnswers : MonoBehaviour {
	
	
	public ResultAnswer[] answers;
	
	// Use this for initialization
	void Awake () {
		StartCoroutine("SetAnswers");
	}
	
	void Start () {
		
	}
	
	IEnumerator SetAnswers(){
		yield  return new WaitForSeconds(2f);
		BattleMondai mondai = FindObjectOfType<BattleManager>().GetMondaiResult();
		
		for(int i = 0; i < answers.Length; i++){
			answers[i].SetResultAnswer(mondai.GetOperatorType(), mondai.GetLeftNumber(i), mondai.GetRightNumber(i), mondai.GetAnswer(i), mondai.GetAnswer(i) == mondai.GetCorrectAnswer(i));
			
			answers[i].gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			
			answers[i].ShowResult();
			
			if(mondai.GetAnswer(i) == mondai.GetCorrectAnswer(i)){
				FindObjectOfType<SoundManager>().PlayBattleResultCorrect();
			}else{
				FindObjectOfType<SoundManager>().PlayBattleResultNotCorrect();
			}
			
			yield return new WaitForSeconds(0.5f);
		}
		
		// After the last row, EndGame is sent to this object and its ancestors.
		SendMessageUpwards("EndGame");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
