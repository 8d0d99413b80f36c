/*
 * Plays this object's audio whenever any collider enters its trigger.
 */
using UnityEngine;


public class Water : MonoBehaviour {
	
	
	//play Sound
	void OnTriggerEnter (Collider c)
	{
		audio.Play();
	}
	

}
