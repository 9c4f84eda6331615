using UnityEngine;

public class MenuTimer : MonoBehaviour {

    TimeMachine timemachine;
    float speed = 50;

	// Use this for initialization
	void Start () {
        timemachine = FindObjectOfType<TimeMachine>();
	}
	
	// Update is called once per frame
	void Update () {
        // Spins clockwise; once the time machine starts, the speed grows by its own value each
        // second, which makes it grow exponentially.
        transform.Rotate(Vector3.back * speed * Time.deltaTime);
        if (timemachine.startTimeMachine)
        {
            speed += speed * Time.deltaTime;
        }
	}
}
