using UnityEngine;
using System;

public class DoraDate {
	static DoraDate instance;

	public static DoraDate GetInstance()
	{
		if(instance == null)
		{
			instance = new DoraDate();
		}
		return instance;
	}

	/// <summary>
	/// 업데이트 되는 단위의 일수
	/// </summary>
	public const int UpdatingTheNumberOfDays = 30;

	/// <summary>
	/// 보여져야할 바인더의 최대 수.
	/// 이니셜 다섯 개에 한개 추가 되면서 다섯개가 보여져야 함.... 이런 식으로 한개씩 추가 되면서
	/// 12개 까지 보여져야 하므로....
	/// </summary>
	public const int MaxBinderVol = 12;

	/// <summary>
	/// 구독을 시작한 날짜
	/// </summary>
	public DateTime startDate;

	/// <summary>
	/// 오늘 날짜
	/// </summary>
	public DateTime todayDate;

	public DoraDate(){}

	public int GetTotalSsubscribersNumberOfDays()
	{
		// Whole days only; a partial day is dropped.
		return (todayDate - startDate).Days;
	}

	public int GetNowMonths()
	{
		int totalDays = GetTotalSsubscribersNumberOfDays();
		// Counts 30-day blocks starting at 1. Example: days 1 to 30 give 1, day 31 gives 2. Day 0
		// also gives 1, since -1 / 30 is 0 in integer division.
		int months = (totalDays - 1) / UpdatingTheNumberOfDays + 1;
		return months;
	}

	public int GetCanShowBinderNum()
	{
		int totalDays = GetTotalSsubscribersNumberOfDays();
		int months = (totalDays - 1) / UpdatingTheNumberOfDays + 1;

		// Same month count, capped at 12.
		if (months > MaxBinderVol)
		{
			months = MaxBinderVol;
		}

		return months;
	}
}
