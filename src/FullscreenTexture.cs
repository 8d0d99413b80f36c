using UnityEngine;

public class FullscreenTexture : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Re-applied every frame so the texture follows screen resizes.
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	
}
