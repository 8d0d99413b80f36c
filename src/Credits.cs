/*
 * Scrolls this object up by speed each physics step. In logo mode it stops at y 0, holds for
 * showTime seconds, then fades out and dims the light. It loads main_menu once the fade is solid.
 */
using UnityEngine;

public class Credits : MonoBehaviour {

	// end game credit roll

	public float speed = 1f;
	public bool logo = false;
	public float showTime = 3f; private float startShowing = 0;
	public Texture creds;
	
	private FadeInOut fade;
	private Light l;

	void Start(){
		if (logo){
			fade = GetComponent<FadeInOut>();
			l = FindObjectOfType(typeof(Light)) as Light;
		}
	}

	void FixedUpdate(){
		var loc = transform.position;
		if (logo && loc.y >= 0){
			// A value of 0 means the hold has not started yet.
			if (startShowing == 0)
				startShowing = Time.time;
			if (Time.time > startShowing+showTime){
				fade.fade_out = true;
				l.intensity -= l.intensity *0.1f;
			}
			if (Time.time > startShowing + showTime &&
			    fade.Solid())
				Application.LoadLevel("main_menu");
		} else {
			loc.y += speed;
			transform.position = loc;
		}
	}
}
