/*
 * Tracks the player's energy. The flashlight and dark zones drain it each physics step and light
 * zones refill it. Energy is copied into Health every frame, so low energy starts suffocation
 * breathing and negative energy calls Death. Triggers named Dark and Light are counted to decide
 * which zone wins, and every trigger event is passed on to ChasmWind. It also draws the energy bar
 * and flashlight icon, and on start applies the stored mouse sensitivity and inversion.
 */
using UnityEngine;

public class ChasmPlayer : MonoBehaviour {

	public float energy = 100f;
	public float flash_decay = 0.05f; // in energy per frame

	public float initial = 100f;
	public float suffocation_percent = 0.2f;

	public bool flash_on = false;

	private int dark_count = 0, light_count = 0;

	public GUISkin lightSkin;
	public GUISkin darkSkin;
	public Texture flash_icon;

	private Light flash_light;	
	private AudioSource click;
	private ChasmBreathing breath;
	private Health health;
	private ChasmWind wind;

	private void FlashOn(){
		if (flash_light.enabled) return;
		click.Stop();
		click.Play();
		flash_light.enabled = true;
	}

	private void FlashOff(){
		if (!flash_light.enabled) return;
		click.Stop();
		click.Play();
		flash_light.enabled = false;
	}

	void Start(){
		wind = GetComponentInChildren<ChasmWind>();

		var audios = GetComponentsInChildren<AudioSource>();
		foreach (var a in audios)
			if (a.name == "Click")
				click = a;
		var lights = GetComponentsInChildren<Light>();
		foreach (var l in lights)
			if (l.name == "Main Camera")
				flash_light = l;
		breath = GetComponentInChildren<ChasmBreathing>();

		health = GetComponent<Health>();
		// With maxhealth 100 and the default 0.2, the threshold is 20.
		health.injuredthreshold = health.maxhealth*suffocation_percent;

		// get mouselooks
		var mls = FindObjectsOfType(typeof(MouseLook)) as MouseLook[];
		foreach (var m in mls){
			// The FPS object handles horizontal look and other MouseLooks handle vertical.
			// Sensitivity is 5 times the stored Sense, so the default gives 2.5.
			if (m.name == "FPS"){		// x axis
				m.sensitivityX = 5 *
					PlayerPrefs.GetFloat("Sense", 0.5f);
			} else {
				m.sensitivityY = 5 *
					PlayerPrefs.GetFloat("Sense", 0.5f);
				if (PlayerPrefs.GetInt("Inverted") > 0)
					m.sensitivityY = -m.sensitivityY;
			}
		}
	}

	void OnTriggerEnter(Collider c){
		wind.TriggerEnter(c);
		if (c.name == "Dark")
			dark_count++;
		else if (c.name == "Light")
			light_count++;
	}
	void OnTriggerExit(Collider c){
		wind.TriggerExit(c);
		if (c.name == "Dark")
			dark_count--;
		else if (c.name == "Light")
			light_count--;
	}

	void Update(){
		if (Input.GetButtonDown("Flashlight")) 
		{
			if (flash_light.enabled) 	FlashOff();
			else 						FlashOn();
		}

		// Above the threshold, recovery is requested only while health, still last frame's energy,
		// is below max.
		if (energy < suffocation_percent*initial){
			breath.Suffocate(true);
		} else if (health.health < health.maxhealth)
			breath.Suffocate(false);

		health.health = energy;
		if (energy < 0) health.Death();
	}
	
	void FixedUpdate () {
		if (flash_light.enabled){
			energy -= flash_decay*0.5f;
		}

		// With the default 0.05 per step: flash on in dark gives -0.05, flash off in dark -0.025,
		// flash on in light +0.025, flash off in light +0.15. A tie, including zero zones, counts
		// as light.
		if (dark_count > light_count)
			energy -= flash_decay*0.5f;
		if (dark_count <= light_count){
			if (flash_light.enabled)
				energy += flash_decay;
			else
				energy += flash_decay*3;
		}


		// Keeps energy within 0 to initial.
		if (energy > initial) energy = initial;
		if (energy < 0) energy = 0;
	}

	void OnGUI(){
		GUI.depth = 2;

		if (light_count >= dark_count)
			GUI.skin = lightSkin;
		else
			GUI.skin = darkSkin;

		// The bar is initial times 4 pixels wide, centered at the bottom: 400 px for 100. The
		// scrollbar thumb's length shows the current energy.
		float width = 4;
		var loc = new Rect(
			Screen.width/2 - initial*width/2, Screen.height - 40,
			initial*width, 40);
		GUI.HorizontalScrollbar(loc, 
		                        0, energy*width, 0, initial*width 
								);

		if (flash_light.enabled){
			// The icon sits at the bar's right end, 24 px above its top.
			var floc = new Rect(loc.xMax, loc.y - 24,
			                    flash_icon.width, flash_icon.height);
			GUI.DrawTexture(floc, flash_icon);
		}
	}
}
