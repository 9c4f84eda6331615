/*
 * Scrolls the main texture of a material horizontally each frame at speed units per second, moving
 * leftward when flip is set.
 */
using UnityEngine;

public class CutInBack : MonoBehaviour {
	
	public Material material;
	
	public bool flip;
	
	public float speed = 1f;
	
	void Awake(){
		Renderer r = GetComponent<Renderer>();
		r.sortingLayerName = "4";
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 textureOffset = material.GetTextureOffset("_MainTex");
		if(flip){
			textureOffset.x -= Time.deltaTime * speed;
			if(textureOffset.x <= -1f){
				// Wrapping by 2 keeps the offset between -1 and 1; for example, -1.02 becomes
				// 0.98.
				textureOffset.x += 2f;
			}
		}else{
			textureOffset.x += Time.deltaTime * speed;
			
			if(textureOffset.x >= 1f){
				textureOffset.x -= 2f;
			}
		}
		
		
		material.SetTextureOffset("_MainTex", textureOffset);
		
		
		
	}
}
