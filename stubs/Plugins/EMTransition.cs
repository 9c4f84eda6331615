// Stand-in for the screen-transition plugin. A scene opens covered (threshold 1) and uncovers to
// 0; each Play() sends the threshold toward the other end, where it lands exactly.
using UnityEngine;

public class EMTransition : MonoBehaviour {
	public float threshold = 1f;
	public float duration = 1f;
	float target = 0f;

	void Update () {
		if (threshold < target)
			threshold = System.Math.Min (threshold + Time.deltaTime / duration, target);
		else if (threshold > target)
			threshold = System.Math.Max (threshold - Time.deltaTime / duration, target);
	}

	public void Play () {
		target = 1f - target;
	}
}
