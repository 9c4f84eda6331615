using UnityEngine;

/// <summary>
/// Scrolls the main texture diagonally each frame; changes the shared material asset, so every
/// renderer using it scrolls.
/// </summary>
public class MoveTextureTile : MonoBehaviour {

	public Material material;
	public float speed = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		var offset = material.GetTextureOffset("_MainTex");

		// Offsets x and y in opposite directions at the same rate, scaled by frame time so speed
		// is in UV units per second.
		offset.x -= Time.deltaTime * speed;
		offset.y += Time.deltaTime * speed;

		material.SetTextureOffset("_MainTex",offset);
	}
}
