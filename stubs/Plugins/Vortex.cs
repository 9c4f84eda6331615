// Stand-in for the vortex image effect: it keeps its radius; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {

	public class Vortex : MonoBehaviour {
		public Vector2 radius = new Vector2 (0.4f, 0.4f);
	}
}
