/*
 * Draws a full-screen black texture whose alpha moves toward 1 while fade_out is set and toward 0
 * otherwise, taking fade_time seconds for a full change.
 */
using UnityEngine;
using System;

/* Used to fade in and out the level*/
public class FadeInOut : MonoBehaviour {
	public bool fade_out;
	public float fade_time = 2;
	public float alpha = 1;
	
	private float last_time;
	
	public Color c;
	
	public Texture black;
    public bool ignore_pause;
	
	private DateTime last_date;

	public bool Faded(){ return alpha <= 0;}
	public bool Solid(){ return alpha >= 1;}
	
	void Start () {
		c = Color.black;
		last_time = Time.time;
        last_date = DateTime.Now;
	}
	
	void Update () {
		if(fade_out && !Solid()) {
            // With ignore_pause, the step uses wall-clock DateTime, so the fade still moves if
            // game time is stopped. For example, fade_time 2 with a 0.5 s frame adds 0.25 to
            // alpha.
            if(ignore_pause) {
                alpha += (float)(DateTime.Now - last_date).TotalSeconds / fade_time;
            }else {
			    alpha += (Time.time - last_time) / fade_time;
            }
		}else if(!fade_out && !Faded()) {
            if(ignore_pause) {
                alpha -= (float)(DateTime.Now - last_date).TotalSeconds / fade_time;
            }else {
                alpha -= (Time.time - last_time) / fade_time;
            }
		}
		
		// Both clocks refresh every frame, even when no fade runs, so a later fade starts with a
		// one-frame step instead of the whole idle span.
		last_time = Time.time;
        last_date = DateTime.Now;
		// Alpha can overshoot 0 or 1 by one step; Faded and Solid use <= and >= to allow for that.
		c.a = alpha;
	}
	
	void OnGUI () {
		GUI.color = c;
		// Depth 1 draws beneath GUI at depth 0, such as the escape menu.
		GUI.depth = 1;
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), black, ScaleMode.StretchToFill, false);
	}
}
