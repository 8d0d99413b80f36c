/*
 * Drains player health within range from a reserve, current, that starts at max; current as a
 * fraction of max sets the light and the audio volume.
 */
using UnityEngine;

public class Death : Crystal {
	Health healthscript;
	public float current;
	public float hurting = 0.5f;
	public int max = 200;

	// Use this for initialization
	void Start () {
		
		current = max;
		healthscript = GameObject.FindGameObjectWithTag("Player").GetComponent("Health") as Health;
		Setup();

	}
	
	void FixedUpdate () {
		CrystalUpdate(current, max);
		if(characterWithinRange()){
			if(current > 0 && healthscript.health > 0){
				float aVal = totalAmplify();
				float dVal = totalDampen();

				// For example, hurting 0.5 with amplify total 1 and dampen total 0.5 gives 0.5 +
				// 0.5 − 0.25 = 0.75 per step; the next line stops negatives.
				float value = hurting + hurting*aVal - hurting*dVal;
				value = Mathf.Max(0, value);
				healthscript.health -= value;
				current -= value;
			}
		}
		if(audio){
			audio.volume = current/max;
		}
		Clear();
	}
	
	
}
