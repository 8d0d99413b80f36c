using UnityEngine;

public class Life : Crystal {
	Health healthscript;
	public float current;
	public float healing = 1;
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
			// Healing stops while health is at or above maxhealth.
			if(current > 0 && healthscript.health < healthscript.maxhealth){
				float aVal = totalAmplify();
				float dVal = totalDampen();
				// Same formula as Death, e.g. 1 + 1*1 - 1*0 = 2 healed, taken from this crystal's
				// reserve.
				float value = healing + healing*aVal - healing*dVal;
				value = Mathf.Max(0, value);
				healthscript.health += value;
				current -= value;
			}
		}
		
		if(audio){
			audio.volume = current/max;
		}
		Clear();
	}
	
	
}
