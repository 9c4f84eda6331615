/*
 * Moves the time machine sprite left and down at (-3, -1.5) units per second and grows it by one
 * third per second. The first time x drops below 0, EndCut1 is sent upwards once, guarded by
 * isEnd.
 */
using UnityEngine;

public class OpeningCut1 : MonoBehaviour {
    public SpriteRenderer timeMachine;
    bool isEnd;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 pos = timeMachine.transform.position;
        pos += new Vector3(-3, -1.5f, 0) * Time.deltaTime;
        timeMachine.transform.position = pos;
        Vector3 scl = timeMachine.transform.localScale;
        scl.x += Time.deltaTime / 3;
        scl.y += Time.deltaTime / 3;
        timeMachine.transform.localScale = scl;

        if (!isEnd && pos.x < 0)
        {
            isEnd = true;
            SendMessageUpwards("EndCut1");
        }
	}
}
