/*
 * Once anything enters this trigger, sets the MainMenu's endgame flag every frame and fades a
 * child GUITexture from clear to opaque over fadingTime seconds.
 */
using UnityEngine;

public class EndOfLevel : MonoBehaviour {
	public float fadingTime = 5;
	bool triggered = false;
	float alphaFadeValue;
	
	GUITexture black;
	Color col;
	
	void OnTriggerEnter(){
		triggered = true;
	}

	// Use this for initialization
	void Start () {
		black = GetComponentInChildren(typeof(GUITexture)) as GUITexture;
		black.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		col = black.color;
		col.a = 0;
		black.color = col;
	}
	
	// Update is called once per frame
	void Update () {
		if(triggered){
			(FindObjectOfType(typeof(MainMenu)) as MainMenu).endgame = true;
			if(col.a < 1){
				// For example, fadingTime 5 with 0.02 s frames adds 0.004 per frame and reaches 1
				// after about 250 frames.
				alphaFadeValue += Mathf.Clamp01(Time.deltaTime / fadingTime);
				col.a = alphaFadeValue;
				black.color = col;
			}
		}
	}
}
