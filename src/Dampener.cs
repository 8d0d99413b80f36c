/*
 * Slows the player and dampens nearby crystals. Entering range adds movedamp and jumpdamp to the
 * character's speeds once, and leaving subtracts them. Each frame every crystal gets this one's
 * damp under its instance ID, or 0 when out of range.
 */
using UnityEngine;

public class Dampener : Crystal {
	public float movedamp = 0.75f;
	public float jumpdamp = 0.75f;
	public float damp = 1;

	// Use this for initialization
	void Start () {
		Setup();
	}
	
	// Update is called once per frame
	void Update () {
		CrystalUpdate();
		if(characterWithinRange()){
			if(!affecting_character){
				character.movespeed += movedamp;
				character.jumpspeed += jumpdamp;
				affecting_character = true;
			}
		}
		else{
			if(affecting_character){
				character.movespeed -= movedamp;
				character.jumpspeed -= jumpdamp;
				affecting_character = false;
			}
		}
		foreach(Crystal c in crystals){
			if(withinRange(c)){
				c.Dampen(this.GetInstanceID(), damp);
			}
			else{
				c.Dampen(this.GetInstanceID(), 0);
			}
		}
	}
}
