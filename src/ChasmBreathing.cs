/*
 * Plays breathing sounds one clip at a time in three modes. Normal mode picks a random next clip.
 * Suffocation steps through suff and then repeats its last clip. Recovery plays recover once
 * through, then returns to normal. Suffocate(false) switches to recovery only if suffocation is
 * under way.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ChasmBreathing : MonoBehaviour {

	public AudioClip[] breathing;
	public AudioClip[] suff;
	public AudioClip[] recover;

	public int next_breath = 0;
	public int next_suff = 0;
	public int next_recover = 0;

	private bool suffocating = false;
	private bool recovering = false;

	void Start(){
		audio.playOnAwake = false;
		audio.loop = false;
	}

	public void Suffocate(bool b){
		if (b){
			suffocating = true;
			recovering = false;
		} else if (suffocating){
			suffocating = false;
			recovering = true;
		}
	}

	void Update(){
		if (!suffocating && !recovering){
			if (!audio.isPlaying){
				audio.clip = breathing[next_breath];
				audio.Play();
				// The next index is drawn after playing, so the first clip is always breathing[0].
				next_breath = Random.Range(0, breathing.Length);
			}
			next_suff = next_recover = 0;
		} else if (suffocating){
			if (!audio.isPlaying){
				audio.clip = suff[next_suff];
				audio.Play();
				if (next_suff < suff.Length-1)
					next_suff++;
			}
			next_recover = 0;
		} else if (recovering){
			if (!audio.isPlaying){
				audio.clip = recover[next_recover];
				audio.Play();
				next_recover++;
				// After the last recovery clip, the next frame goes back to normal breathing.
				if (next_recover >= recover.Length)
					recovering = false;
			}
			next_suff = 0;
		}
	}
}
