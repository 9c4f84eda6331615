/*
 * Button pinned to the right screen edge. On store builds, holding it for more than 3 seconds and
 * then releasing opens a support page with device and app details; threeSec is shown during the
 * hold. On the other build type, a press shows the modal instead.
 */
using UnityEngine;

public class ModalButton : TouchObject {
    public GameObject modal;
    bool pressed;
    float pressedTime;
    public GameObject threeSec;

	// Use this for initialization
	public override void Awake () {
        // Converts the top-right screen corner to world space and places the sprite so its right
        // edge meets the screen edge, at y 0.
        Vector3 p = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        Vector3 pos = transform.position;
        pos.x = p.x - GetComponent<SpriteRenderer>().bounds.size.x / 2;
        pos.y = 0;
        transform.position = pos;
	}
	
	void Start () {
	
	}

    void Update()
    {
        // Grows every frame and is reset only on press, so the check on release measures the time
        // since the last press.
        pressedTime += Time.deltaTime;
    }

	public override void OnTouchDown()
    {
        OnMouseDown();
	}

    public override void OnTouchDrag( Vector2 tapPoint )
    {
    }

	public override void OnTouchUp()
    {
        OnMouseUp();
    }

    void OnMouseDown()
    {
        if( Defines.isAppStoreGooglePlayBuild() ) {
            pressed = true;
            pressedTime = 0f;
            threeSec.SetActive( true );
        }
        else if( Defines.isDKids() ) {
            modal.SetActive( true );
        }
    }

    void OnMouseUp()
    {
        if( Defines.isAppStoreGooglePlayBuild() && pressedTime > 3.0f ) {
			Application.OpenURL( string.Format( @"http://support.example/app/android?seuid={0}&app_version={1}&device_name={2}",
                                                                        SaveData.GetSEUID(), SELib.Instance().version, SystemInfo.deviceModel ) );
		}
		
		threeSec.SetActive( false );
        pressed = false;
    }
}
