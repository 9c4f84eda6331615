/*
 * Makes a UI Button open the book: a click passes this month to
 * MainMenuManager.OnOpenKakomonMonthSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuMondaishu : MonoBehaviour
{
	public int month;
	
	void Start () {
		Button button = GetComponent<Button>();
		button.onClick.AddListener(Click);
	}
	
	void Update () {
	
	}

	void Click()
	{
		MainMenuManager mmm = FindObjectOfType<MainMenuManager>();
		mmm.OnOpenKakomonMonthSelected (month);
	}
}
