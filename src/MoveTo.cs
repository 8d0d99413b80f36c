/*
 * Moves the object in fixed steps of length speed along direction (local if relative) until
 * distance is used up. Its audio plays while it moves and stops at the end.
 */
using UnityEngine;

public class MoveTo : MonoBehaviour {

	public bool relative;
	public Vector3 direction = Vector3.down;
	public float speed = .01f;
	public float distance = 1;

	void Start () {
		if(relative){
			direction = transform.TransformDirection(direction);
		}
		direction.Normalize();
		direction *= speed;
	}
	
	void FixedUpdate () {	
		if(Time.timeScale == 0){return;}
		transform.position += direction;
		distance -= speed;
		
		if(distance <= 0){
			if(audio){
				audio.Stop();
				audio.enabled = false;
			}
			enabled = false;
		}
		else if(audio && !audio.isPlaying){
			audio.enabled = true;
			audio.Play();
		}
	}
}
