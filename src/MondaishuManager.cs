using UnityEngine;

public class MondaishuManager : MonoBehaviour
{
    int currectAns;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnAnswerSelected(int ans)
    {
        // Compares the selected answer with the stored correct answer; neither result has any
        // effect yet.
        if (currectAns == ans)
        {

        }
        else
        {
        }
    }
}
