/*
 * Looping wind sound that fades out while the player is inside more Indoors-tagged triggers than
 * Outdoors ones, and fades back up to its starting volume otherwise. ChasmPlayer forwards its
 * trigger events here.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ChasmWind : MonoBehaviour {

	public float fade_rate = 0.002f;
	public int indoors = 0; public int outdoors = 0;
	private float initial;

	void Start(){
		// The volume set in the inspector is the ceiling, and playback starts from silence.
		initial = audio.volume;
		audio.volume = 0;
		audio.loop = true;
		audio.Play ();
	}

	public void TriggerEnter(Collider c){
		if (c.tag == "Indoors")
			indoors++;
		else if (c.tag == "Outdoors")
			outdoors++;
	}

	public void TriggerExit(Collider c){
		if (c.tag == "Indoors")
			indoors--;
		else if (c.tag == "Outdoors")
			outdoors--;
	}

	void Update(){
		if (indoors > outdoors){
			if (audio.volume > 0)
				audio.volume -= fade_rate;
		}
		else {
			if (audio.volume < initial)
				audio.volume += fade_rate;
		}
	}
}
