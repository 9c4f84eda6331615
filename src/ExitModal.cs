/*
 * Quits the application when OnExit receives true; otherwise deactivates the parent object,
 * closing the prompt.
 */
using UnityEngine;

public class ExitModal : MonoBehaviour
{
	void Start () {
	}
	
	void Update () {
	}

    public void OnExit(bool isExit)
    {
        if (isExit)
        {
            Application.Quit();
        }
        else
        {
            transform.parent.gameObject.SetActive(false);
        }
    }
}
