/*
 * A usable button that starts a staged ending. Stage 1 plays its audio and drains the player's
 * energy each physics step. Stage 2 runs once: the player suffocates, look and movement slow down,
 * and the screen fades to white. Stage 3 waits for the suffocation clips to near their end, then
 * plays the explosion. Stage 4 loads journal_10_memo when that clip finishes.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BigRedButton : Use {

	public float decay_rate = 0.5f;
	public float pitch = 0.5f;

	public Texture white;
	public AudioClip explodo;

	private ChasmPlayer player;
	private Health health;
	private ChasmBreathing breath;
	private int stage = 0;

	private float end_time;

	void Start () {
		player = FindObjectOfType(typeof(ChasmPlayer)) as ChasmPlayer;
		breath = player.GetComponentInChildren<ChasmBreathing>();
		health = player.GetComponent<Health>();

		audio.pitch = pitch;

	}

	public override void OnUse(){
		// Presses are ignored once draining has finished.
		if (stage >= 2) return;
		stage = 1;
	}

	void Update () {
	}

	void FixedUpdate () {
		if (stage == 0) return;

		if (stage > 0)
			health.prevent_death = true;

		// pressed
		if (stage == 1){
			if (!audio.isPlaying){
				// A negative pitch is flipped so that the clip length divided by pitch gives a
				// positive duration.
				if (audio.pitch < 0)
					audio.pitch = -audio.pitch;
				audio.Play ();
				end_time = Time.time + 
					(audio.clip.length/audio.pitch);
			}
			player.energy -= decay_rate;
			if (player.energy <= 0)
				stage = 2;
		}

		// suffocate
		if (stage == 2){
			breath.Suffocate(true);
			var mouselooks = FindObjectsOfType(typeof(MouseLook)) as MouseLook[];
			foreach (var m in mouselooks){
				m.sensitivityX /= 4;
				m.sensitivityY /= 4;
			}
			var rc = player.GetComponent<RigidController>();
			rc.movespeed = 2;
			rc.jumpspeed = 1;

			var fader = FindObjectOfType(typeof(FadeInOut)) as FadeInOut;
			fader.black = white;
			fader.fade_out = true;
			fader.c = Color.white;
			fader.fade_time = 10;

			stage = 3;
		}

		// With 10 suffocation clips, this fires once next_suff reaches 5.
		if (stage == 3 && breath.next_suff > breath.suff.Length-6){
			breath.enabled = false;
			audio.Stop();
			audio.volume = 1;
			audio.pitch = 1;
			audio.PlayOneShot(explodo);
			stage = 4;
			end_time = Time.time + explodo.length;
		}

		if (stage == 4 && Time.time >= end_time)
		    Application.LoadLevel("journal_10_memo");
	}
}
