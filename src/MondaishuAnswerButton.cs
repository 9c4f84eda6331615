using UnityEngine;

public class MondaishuAnswerButton : MonoBehaviour {
    public int ans;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnMouseUp()
    {
        // Sends the chosen answer to MondaishuManager through its parent objects.
        SendMessageUpwards("OnAnswerSelected", ans);
    }
}
