/*
 * Shows a level-select book whose level sprites light up to the highest level unlocked for the
 * chosen operator.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuBook : MonoBehaviour {

    public SpriteRenderer[] levels;
    public Sprite[] levelOnSprites;
    public Sprite[] levelOffSprites;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OpenKaisetsu()
    {

    }

    /// <summary>
    /// Sets Global's seed from the month, then uses level L from WebAPI. Entries 0 to L get the on
    /// sprite and become clickable; for example, L=1 lights the first two and disables the rest.
    /// </summary>
    public void OpenMondaishu(int seed, Global.OperatorType operatorType)
    {
        Global.GetInstance().SetSeed(seed);
        int level = Object.FindObjectOfType<WebAPI>().GetLevel( operatorType );
        for (int i = 0; i < levels.Length; i++)
        {
            if (i <= level)
            {
                levels[i].sprite = levelOnSprites[i];
            }
            else
            {
                levels[i].sprite = levelOffSprites[i];
            }
            levels[i].GetComponent<LevelButton>().isClickable = i <= level;
        }
    }

}
