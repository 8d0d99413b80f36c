/*
 * Hides the renderer while the object is below min_dist height.
 */
using UnityEngine;

public class DisableRendererBelow : MonoBehaviour {

	public float min_dist = -10f;

	void Update () {
		if (transform.position.y < min_dist)
			renderer.enabled = false;
		else
			renderer.enabled = true;
	}
}
