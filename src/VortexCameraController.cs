using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class VortexCameraController : MonoBehaviour
{
	private Vortex vortex;

	void Awake ()
	{
		this.vortex = GetComponent<Vortex> ();
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The radius grows 0.2 per second without a limit, so after 5 s it is 1 larger.
		this.vortex.radius.x += Time.deltaTime / 5;
		this.vortex.radius.y += Time.deltaTime / 5;
	}
}
