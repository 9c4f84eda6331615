using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour
{
	float time;
	private string id = string.Empty;

	// Use this for initialization
	void Start ()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The time is added after the check, so the load happens on the first frame past 6.5 s.
		if (this.time > 6.5f) {
			SceneManager.LoadScene ("Opening_Title");
		}
		time += Time.deltaTime;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
		}
	}
}
