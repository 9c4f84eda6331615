/*
 * Tracks the first touch and routes it to a TouchObject. When a touch begins over colliders, it
 * picks one and calls OnTouchDown, then sends OnTouchDrag with the world position each frame and
 * OnTouchUp once no touches remain.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {

	private bool pressed;
	private TouchObject touchObject;

	void Awake(){
		gameObject.SetActive (false);	
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.touchCount > 0) {
			Touch touch  = Input.GetTouch(0);

			if (pressed) {
				touchObject.OnTouchDrag (Camera.main.ScreenToWorldPoint (touch.position));
			} else {
				touchObject = null;
				Vector3 pos = Camera.main.ScreenToWorldPoint (touch.position);
				Collider2D[] col = Physics2D.OverlapPointAll (pos);
				if (col.Length > 0) {
					Collider2D c = col [0];

					if(col.Length > 1){
						// With two or more hits, a first hit marked low priority gives the touch
						// to the second hit.
						if(c.GetComponent<TouchObject>().isPriorityLow){
							c = col [1];
						}
					}

					if (c) {

						if (c.gameObject.GetComponent<TouchObject>()) {

							touchObject = c.gameObject.GetComponent<TouchObject> ();
							touchObject.OnTouchDown ();
							pressed = true;
						}
					}
				}
			}
		} else if (pressed) {
			pressed = false;
			touchObject.OnTouchUp ();
			touchObject = null;
		}	
	}
}
