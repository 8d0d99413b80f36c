/*
 * Plays use_sound on each use, optionally skipping the first; key removal plays unuse and restarts
 * the source's own clip.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class UsePlayAudio : Use 
{
	public AudioClip use_sound;
	public AudioClip unuse;
	public bool ignore_first;

	public override void OnUse ()
	{
		audio.Stop();
		if(ignore_first)
			ignore_first = false;
		else
			audio.PlayOneShot(use_sound);
	}

	public override void OnRemoveKey ()
	{
		audio.PlayOneShot(unuse);
		audio.Play();
	}
}
