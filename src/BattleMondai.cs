/*
 * Builds and scores a set of ten arithmetic problems. CreateMondai seeds Unity's random generator
 * from Global and sizes the four arrays. It then fills the left operands, right operands and
 * correct answers using the generator for the chosen operator and level. The battle stores each
 * player answer with SetAnswer, and IsWin counts matches against a level-dependent threshold.
 * Random.Range with int bounds excludes its upper bound, so Range(0, 3) gives 0 to 2.
 */
using UnityEngine;

public class BattleMondai {
	
	const int MONDAI_COUNT = 10;
	
	Global.OperatorType opeType;
	int[] l;
	int[] r;
	/// <summary>
	/// correct_ans and ans run parallel to l and r, with one slot per problem.
	/// </summary>
	int[] correct_ans;
	int[] ans;
	public Global.OperatorType GetOperatorType(){
		return opeType;
	}
	public int GetLeftNumber(int index){
		return l[index];
	}
	public int GetRightNumber(int index){
		return r[index];
	}
	public int GetCorrectAnswer(int index){
		return correct_ans[index];
	}
	
	public void SetAnswer(int index, int answer){
		ans[index] = answer;
	}
	public int GetAnswer(int index){
		return ans[index];
	}
	
	/// <summary>
	/// Example: 8 correct answers win at level 5 (8 &gt; 7) but lose at level 6, which needs 9;
	/// levels 9 and above need all ten.
	/// </summary>
	public bool IsWin(int level){
		int win = 0;
		// Counts the positions where the stored answer equals the correct one; a slot never set by
		// SetAnswer holds 0.
		for(int i = 0; i < correct_ans.Length; i++){
			win += correct_ans[i] == ans[i] ? 1 : 0;
		}
		
		if(level <= 2){
			return win > 6;
		}else if(level <= 5){
			return win > 7;
		}else if(level <= 8){
			return win > 8;
		}else{
			return win > 9;
		}

	}
	
	public void CreateMondai(Global.OperatorType operatorType, int level){
		
		// Resetting the shared seed here makes the problem set repeatable for a given Global seed;
		// it also changes the state seen by every later UnityEngine.Random call.
		UnityEngine.Random.seed = Global.GetInstance().seed;
		
		opeType = operatorType;
		
		l = new int[MONDAI_COUNT];
		r = new int[MONDAI_COUNT];
		correct_ans = new int[MONDAI_COUNT];
		ans = new int[MONDAI_COUNT];
		// An operator matching none of the branches leaves all arrays at zero.
		if(operatorType == Global.OperatorType.Tashizan){
			MakeTashizan(level);
		}else if(operatorType == Global.OperatorType.Hikizan){
			MakeHikizan(level);
		}else if(operatorType == Global.OperatorType.Kakezan){
			MakeKakezan(level);
		}else if(operatorType == Global.OperatorType.Warizan){
			MakeWarizan(level);
		}
	
	}

	
	/// <summary>
	/// Addition; levels outside 1 to 10 leave both operands at 0 and the answer at 0.
	/// </summary>
	void MakeTashizan(int level){
		for(int i = 0; i < MONDAI_COUNT; i++){
			
			if(level == 1){
				l[i] = UnityEngine.Random.Range(0, 3);
				r[i] = UnityEngine.Random.Range(0, 3);
			}else if(level == 2){
				l[i] = UnityEngine.Random.Range(0, 5);
				r[i] = UnityEngine.Random.Range(0, 5);
			}else if(level == 3){
				// Redraws both operands until the sum is at most 9, so a draw of 6 and 5 is
				// rejected.
				do{
					l[i] = UnityEngine.Random.Range(0, 10);
					r[i] = UnityEngine.Random.Range(0, 10);
				}while(l[i] + r[i] > 9);
			}else if(level == 4){
				// Operands run from 0 to 8 with no bound on the sum, so answers go up to 16.
				l[i] = UnityEngine.Random.Range(0, 9);
				r[i] = UnityEngine.Random.Range(0, 9);
			}else if(level == 5){
				do{
					l[i] = UnityEngine.Random.Range(0, 15);
					r[i] = UnityEngine.Random.Range(0, 15);
				}while(l[i] + r[i] > 20);
			}else if(level == 6){
				do{
					l[i] = UnityEngine.Random.Range(0, 20);
					r[i] = UnityEngine.Random.Range(0, 20);
				}while(l[i] + r[i] > 20);
			}else if(level == 7){
				do{
					l[i] = UnityEngine.Random.Range(10, 20);
					r[i] = UnityEngine.Random.Range(10, 20);
				}while(l[i] + r[i] > 30);
			}else if(level == 8){
				do{
					l[i] = UnityEngine.Random.Range(10, 30);
					r[i] = UnityEngine.Random.Range(10, 30);
				}while(l[i] + r[i] > 50);
			}else if(level == 9){
				do{
					l[i] = UnityEngine.Random.Range(10, 40);
					r[i] = UnityEngine.Random.Range(10, 40);
				}while(l[i] + r[i] > 70);
			}else if(level == 10){
				// Both operands run from 20 to 99, and the pair is redrawn until the sum is at
				// most 99.
				do{
					l[i] = UnityEngine.Random.Range(20, 100);
					r[i] = UnityEngine.Random.Range(20, 100);
				}while(l[i] + r[i] > 99);
			}
		
			correct_ans[i] = l[i] + r[i];
		}
	}
	
	/// <summary>
	/// Subtraction: every level redraws until l is at least r, so answers are never negative.
	/// </summary>
	void MakeHikizan(int level){
		for(int i = 0; i < MONDAI_COUNT; i++){
			
			if(level == 1){
				do{
					// Level 1: l is 1 or 2 and r is 0 to 2; a draw of 1 and 2 is rejected.
					l[i] = UnityEngine.Random.Range(1, 3);
					r[i] = UnityEngine.Random.Range(0, 3);
				}while(l[i] - r[i] < 0);
			}else if(level == 2){
				do{
					l[i] = UnityEngine.Random.Range(1, 7);
					r[i] = UnityEngine.Random.Range(0, 7);
				}while(l[i] - r[i] < 0);
			}else if(level == 3){
				do{
					l[i] = UnityEngine.Random.Range(1, 10);
					r[i] = UnityEngine.Random.Range(0, 10);
				}while(l[i] - r[i] < 0);
			}else if(level == 4){
				do{
					l[i] = UnityEngine.Random.Range(1, 15);
					r[i] = UnityEngine.Random.Range(0, 10);
				}while(l[i] - r[i] < 0);
			}else if(level == 5){
				do{
					l[i] = UnityEngine.Random.Range(1, 20);
					r[i] = UnityEngine.Random.Range(0, 10);
				}while(l[i] - r[i] < 0);
			}else if(level == 6){
				do{
					l[i] = UnityEngine.Random.Range(1, 20);
					r[i] = UnityEngine.Random.Range(0, 20);
				}while(l[i] - r[i] < 0);
			}else if(level == 7){
				do{
					l[i] = UnityEngine.Random.Range(10, 20);
					r[i] = UnityEngine.Random.Range(10, 20);
				}while(l[i] - r[i] < 0);
			}else if(level == 8){
				do{
					l[i] = UnityEngine.Random.Range(10, 40);
					r[i] = UnityEngine.Random.Range(10, 40);
				}while(l[i] - r[i] < 0);
			}else if(level == 9){
				do{
					l[i] = UnityEngine.Random.Range(10, 70);
					r[i] = UnityEngine.Random.Range(10, 70);
				}while(l[i] - r[i] < 0);
			}else if(level == 10){
				do{
					// r may be 0 here while l starts at 20, so answers range from 0 to 98.
					l[i] = UnityEngine.Random.Range(20, 99);
					r[i] = UnityEngine.Random.Range(0, 99);
				}while(l[i] - r[i] < 0);
			}
		
			correct_ans[i] = l[i] - r[i];
		}
	}
	
	/// <summary>
	/// Multiplication: the level picks the left factor's range, and r is always 1 to 9. Range(4, 5)
	/// and Range(7, 8) each return a single value, so levels 4 and 7 fix the left factor at 4 and
	/// 7.
	/// </summary>
	void MakeKakezan(int level){
		for(int i = 0; i < MONDAI_COUNT; i++){
			
			if(level == 1){
				l[i] = 1;
				r[i] = UnityEngine.Random.Range(1, 10);
			}else if(level == 2){
				l[i] = UnityEngine.Random.Range(1, 3);
				r[i] = UnityEngine.Random.Range(1, 10);
			}else if(level == 3){
				l[i] = UnityEngine.Random.Range(1, 4);
				r[i] = UnityEngine.Random.Range(1, 10);
			}else if(level == 4){
				l[i] = UnityEngine.Random.Range(4, 5);
				r[i] = UnityEngine.Random.Range(1, 10);
			}else if(level == 5){
				l[i] = UnityEngine.Random.Range(4, 6);
				r[i] = UnityEngine.Random.Range(1, 10);
			}else if(level == 6){
				l[i] = UnityEngine.Random.Range(4, 7);
				r[i] = UnityEngine.Random.Range(1, 10);
			}else if(level == 7){
				l[i] = UnityEngine.Random.Range(7, 8);
				r[i] = UnityEngine.Random.Range(1, 10);
			}else if(level == 8){
				l[i] = UnityEngine.Random.Range(7, 9);
				r[i] = UnityEngine.Random.Range(1, 10);
			}else if(level == 9){
				l[i] = UnityEngine.Random.Range(7, 10);
				r[i] = UnityEngine.Random.Range(1, 10);
			}else if(level == 10){
				l[i] = UnityEngine.Random.Range(1, 10);
				r[i] = UnityEngine.Random.Range(1, 10);
			}
		
			correct_ans[i] = l[i] * r[i];
		}
	}
	
	/// <summary>
	/// Division: l is built as r times a whole number, so l / r divides exactly and the answer is
	/// that multiplier.
	/// </summary>
	void MakeWarizan(int level){
		for(int i = 0; i < MONDAI_COUNT; i++){
			
			if(level == 1){
				r[i] = 2;
				// Level 1: r is 2 and l is 2, 4 or 6, giving answers 1 to 3.
				l[i] = UnityEngine.Random.Range(1, 4) * r[i];
			}else if(level == 2){
				r[i] = 2;
				l[i] = UnityEngine.Random.Range(1, 7) * r[i];
			}else if(level == 3){
				r[i] = 2;
				l[i] = UnityEngine.Random.Range(1, 10) * r[i];
			}else if(level == 4){
				do{
					r[i] = UnityEngine.Random.Range(2, 4);
					l[i] = UnityEngine.Random.Range(1, 4) * r[i];
				}while(l[i] > 13);
			}else if(level == 5){
				do{
					r[i] = UnityEngine.Random.Range(2, 4);
					l[i] = UnityEngine.Random.Range(1, 7) * r[i];
				}while(l[i] > 17);
			}else if(level == 6){
				do{
					r[i] = UnityEngine.Random.Range(2, 4);
					l[i] = UnityEngine.Random.Range(1, 10) * r[i];
				}while(l[i] > 20);
			}else if(level == 7){
				do{
					r[i] = UnityEngine.Random.Range(4, 10);
					l[i] = UnityEngine.Random.Range(1, 4) * r[i];
				}while(l[i] > 30);
			}else if(level == 8){
				do{
					r[i] = UnityEngine.Random.Range(4, 10);
					l[i] = UnityEngine.Random.Range(1, 7) * r[i];
				}while(l[i] > 60);
			}else if(level == 9){
				do{
					r[i] = UnityEngine.Random.Range(4, 10);
					l[i] = UnityEngine.Random.Range(1, 10) * r[i];
				}while(l[i] > 81);
			}else if(level == 10){
				do{
					// The divisor is 7 to 9 and the quotient 1 to 9, so l is at most 81.
					r[i] = UnityEngine.Random.Range(7, 10);
					l[i] = UnityEngine.Random.Range(1, 10) * r[i];
				}while(l[i] > 81);
			}
		
			correct_ans[i] = l[i] / r[i];
		}
	}
	
}
