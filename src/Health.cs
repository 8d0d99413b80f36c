/*
 * Updates the player's health state each physics step. It clamps health and calls Death at zero,
 * and derives in_water, on_ladder, in_air and injured. It picks the footstep clip to match and
 * applies fall damage on landing. Collision and trigger callbacks set flags that FixedUpdate
 * reads, then clears or times out. The optional HealthGUI overlay grows more opaque as health
 * falls below injuredthreshold.
 */
using UnityEngine;

/* Handles updating health GUI elements and death, also forwards messages about dodgy footsteps
 * */
public class Health : MonoBehaviour {
	
	public bool use_gui = false;
	
	private GUITexture gui;
	private Color color;
	
	public float health = 100;
    public float minfall = 5;
	public int maxhealth = 100;

    public float fallingHeight = 2.0f;
	
	public bool colliding;
	public bool in_air;
	public bool in_water;
    public bool on_ladder;
    int waterTimeout;
    int ladderTimeout;
    float start_pos;

    public float injuredthreshold = 33;
    public float injuredmod = 3;
    public bool injured = false;

    public AudioClip hurtWalk;
    public AudioClip defaultWalk;
    public AudioClip water;
    public AudioClip ladder;

    public AudioClip impact_light;
    public AudioClip impact_heavy;
	
	AudioSource heartbeat;
	AudioSource impact;
	AudioSource crack;

	void Start() {
		if(use_gui) {
			gui = GameObject.Find("HealthGUI").guiTexture;
			gui.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
			color = gui.color;
		}
		
		audio.clip = defaultWalk;
		
		audio.volume = 0.5f;
		
		AudioSource[] audios = GetComponentsInChildren<AudioSource>();
		foreach(AudioSource a in audios) {
			if(a.name == "HeartBeat") {
				heartbeat = a;
			}else if(a.name == "Impact") {
				impact = a;
			}else if(a.name == "Crack") {
				crack = a;
			}
		}
	}

	/// <summary>
	/// A contact counts as ground when its normal is within 70 degrees of straight up. The flag
	/// stays true until impactSounds clears it at the end of the step.
	/// </summary>
	void OnCollisionStay(Collision collision) {
		foreach(ContactPoint contact in collision.contacts) {
			if(Vector3.Angle(Vector3.up, contact.normal) < 70) {
				colliding =  true;
				return;
			}
		}
	}
	
	/// <summary>
	/// Each stay resets the timeout, and updateStateFlags clears the flag after more than five
	/// steps without contact.
	/// </summary>
	void OnTriggerStay(Collider c) {
		if(c.name == "water" || c.name == "Water") {
            waterTimeout = 0;
			in_water = true;
		}else if(c.name == "Ladder" || c.name == "ladder") {
            ladderTimeout = 0;
            on_ladder = true;
        }
	}
	
	void FixedUpdate () {
		if(gui && use_gui) {
			if(health > injuredthreshold) {
				color.a = 0;
			}else {
				// Opacity rises linearly below the threshold. With threshold 33 and health 11,
				// alpha is 1 - 11/33 ≈ 0.67.
				color.a = 1-(health/injuredthreshold);
			}

			gui.color = color;
			
		}
		
		updateHealth();
		
		updateStateFlags();
		
		updateSounds();
		
		impactSounds();
	}
	
	void updateHealth() {
		if(health <= 0.0f) {
			health = 0.0f;
			Death();
		}
		if(health > maxhealth) {
			health = maxhealth;
		}
	}
	
	void updateStateFlags() {
        waterTimeout ++;
        if(waterTimeout > 5) {
		    in_water = false;
        }
        ladderTimeout ++;
        if(ladderTimeout > 5) {
            on_ladder = false;
        }
		
        if(!in_air) {
            // Becoming airborne needs both no ground within fallingHeight below and no ground
            // contact this step; start_pos records the height at that moment.
            if(!Physics.Raycast(transform.position, Vector3.down, fallingHeight) && !colliding) {
                in_air = true;
                start_pos = transform.position.y;
            }
        }
        // start_pos follows the highest point reached, so the peak of a jump, not the takeoff,
        // sets the fall distance.
        if(transform.position.y > start_pos) {
            start_pos = transform.position.y;
        }
        
        if(health < injuredthreshold && !injured) {
            injured = true;
        }else if(health >= injuredthreshold && injured) {
            injured = false;
        }
	}
	
	void updateSounds() {
		if(in_water) {
			audio.clip = water;
		}else if(on_ladder) {
            audio.clip = ladder;
        }else if(injured){
            audio.clip = hurtWalk;
            audio.volume = 1;
            // The heartbeat plays again each time it ends while injured.
            if(!AudioListener.pause && heartbeat && !heartbeat.isPlaying) {
                heartbeat.Play();
            }
		}else {
			// The clip is only reassigned when it differs, so the volume reset and heartbeat pause
			// happen once, on leaving another state.
			if(audio.clip != defaultWalk) {
				audio.clip = defaultWalk;
				audio.volume = 0.5f;
                if(heartbeat) {
				    heartbeat.Pause();
                }
			}
		}
	}
	
	void impactSounds() {
		if(colliding && in_air) {
			//applyFalldamage
			float distance = start_pos - transform.position.y;
			float damage;
			if(distance > minfall && !in_water) {
				damage = distance*3.5f;
				health -= damage;
				if(!AudioListener.pause) {
					crack.PlayOneShot(impact_heavy);
					impact.PlayOneShot(impact_light);
				}
			}else if(!in_water && !AudioListener.pause){
				impact.PlayOneShot(impact_light);
			}
			in_air = false;
		}
        // Cleared every step, so the next OnCollisionStay must set it again.
        colliding = false;
	}

    public bool prevent_death;
    public AudioClip scream;

    /// <summary>
    /// With prevent_death set, nothing happens, and updateHealth calls this again every step while
    /// health is 0. Otherwise at most one DeathMenu is added.
    /// </summary>
    public void Death() {
        if(prevent_death) {
            return;
        }
        if(heartbeat) {
            heartbeat.Stop();
        }
        impact.Stop();

        if(GetComponent<DeathMenu>() == null) {
            gameObject.AddComponent<DeathMenu>();
            GetComponent<DeathMenu>().scream = scream;
        }
    }
}
