using UnityEngine;

public class IncentiveBg : MonoBehaviour {

	Material material;
	public float offsetSpeed = 0.5f;

	// Use this for initialization
	void Awake () {
		// Reading .material gives this renderer its own instance, so scrolling leaves the shared
		// material asset untouched.
		material = GetComponent<MeshRenderer> ().material;
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Scrolls diagonally at offsetSpeed UV units per second.
		Vector2 v = material.mainTextureOffset;
		v.x -= Time.deltaTime * offsetSpeed;
		v.y += Time.deltaTime * offsetSpeed;
		material.mainTextureOffset = v;
	}
}
