/*
 * Makes size distinct card values. Slot 0 is the answer, and the others are drawn from ans-5 to
 * ans+4 within 0 to 99. The whole set is redrawn on any duplicate, then shuffled in place.
 */
using UnityEngine;
using System;		// Random etc..

public class DoraUtil {
	
	public DoraUtil(){}

	public static int[] GetButtnNumbers(int ans, int size){
		int[] array = new int[size];
		
		bool getNumber = false;
		
		while(!getNumber){
			
			array[0] = ans;
			
			
			for(int i = 1; i < array.Length; i++){
				do{
					array[i] = UnityEngine.Random.Range(ans - 5, ans + 5);	
				}
				while(array[i] < 0 || array[i] > 99);
			}
			getNumber = true;
			
			for(int i = 0; i < array.Length; i++){
				for(int j = 0; j < array.Length; j++){
					if(i != j){
						if(array[i] == array[j]){
							getNumber = false;
						}
					}
				}
			}
			
			
		}
		
		System.Random r = new System.Random();
		int n = array.Length;
		while(n > 1){
			n--;
			
			// Fisher–Yates: swaps slot n with a random slot from 0 to n.
			int idx = r.Next(n+1);
			int tmp;
			
			tmp = array[idx];
			array[idx] = array[n];
			array[n] = tmp;
		}
		
		
		return array;
	}
	
}
