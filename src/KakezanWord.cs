/*
 * Shows the phrase sprite for left times right from a 9 × 9 sprite table.
 */
using UnityEngine;

public class KakezanWord : MonoBehaviour
{
    public Sprite[] words;

    void Start()
    {
    }

    void Update()
    {
    }

    public void SetNumber(int left, int right)
    {
        // Rows are ordered by left, e.g. 3 and 4 give 2 * 9 + 3 = 21, so words needs 81 entries
        // for 1..9.
        int index = ((left - 1) * 9) + (right - 1);
        GetComponent<SpriteRenderer>().sprite = words[index];
    }
}
