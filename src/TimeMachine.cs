/*
 * Relays menu events to its parts. OnLight starts the light fade, and ChangeLight sets the light
 * power. OnScreen turns on the screen with a sound. OnToRoomSelected sets startTimeMachine, which
 * MenuTimer reads to keep speeding up its rotation.
 */
using UnityEngine;

public class TimeMachine : MonoBehaviour {
    public MenuLight light;
    public MenuScreen screen;
    public MenuTimer timer;
    public bool startTimeMachine;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnLight()
    {
        light.On();
    }

    public void ChangeLight(float p)
    {
        light.SetLightPower(p);
    }

    public void OnOperatorSelected(Global.OperatorType operatorType)
    {
    }

    public void OnScreen()
    {
        screen.OnScreen();
        Object.FindObjectOfType<SoundManager>().PlayMenuOpenMonitor();
    }

    public void OnToRoomSelected()
    {
        startTimeMachine = true;
    }
}
