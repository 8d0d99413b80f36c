/*
 * Kills an object named "FPS" entering this trigger, first setting its Health's scream clip.
 */
using UnityEngine;

public class DeathPlaneSimple : MonoBehaviour {
	public AudioClip scream;
	
	void OnTriggerEnter(Collider other){
		if(other.name=="FPS"){
			other.GetComponent<Health>().scream = scream;
			other.GetComponent<Health>().Death();
		}
	}
}
