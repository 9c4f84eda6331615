using UnityEngine;

/// <summary>
/// Lets a particle system render on a chosen sorting layer and order, which cannot be set for it
/// like a sprite.
/// </summary>
public class AddSortingLayer : MonoBehaviour
{
	public string sortingLayerName;

	public int sortingLayerOrder;

	void Awake()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();

		Renderer renderer = ps.GetComponent<Renderer>();
		renderer.sortingLayerName = sortingLayerName;
		renderer.sortingOrder = sortingLayerOrder;
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
