using UnityEngine;

/// <summary>
/// Aligns this sprite's right edge with the right edge of the screen.
/// </summary>
public class Copy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        Vector3 p = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        Vector3 pos = transform.position;
        pos.x = p.x - GetComponent<SpriteRenderer>().bounds.size.x / 2;
        transform.position = pos;
	}
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
