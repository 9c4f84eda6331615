/*
 * Serializable server date reply whose two date strings are parsed into DateTime values, with a
 * fallback when parsing throws.
 */
using System;
using UnityEngine;

[Serializable]
public class SEDate  {

	public bool status;
	public string register_datetime;
	public string current_datetime;

	public bool Status(){
		return status;
	}
		
	public DateTime GetStartDate(){
		try{
			Logger.Log(">>>> GetStartDate "+ register_datetime);
			return DateTime.Parse(register_datetime);
		}catch(Exception){
			Logger.Log(">>>> GetStartDate error!!!");
		}
		// A failed parse gives today at midnight here, while GetNowDate falls back to
		// DateTime.MinValue instead.
		return DateTime.Today;
	}

	public DateTime GetNowDate(){
		try{
			Logger.Log(">>>> GetNowDate "+ current_datetime);
			return DateTime.Parse(current_datetime);
		}catch(Exception){
			Logger.Log(">>>> GetNowDate error!!!");
		}
		return DateTime.MinValue;
	}

}
