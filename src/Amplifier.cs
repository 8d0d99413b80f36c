/*
 * A crystal that, while the character is in range, adds moveamp and jumpamp to the character's
 * speeds once, and takes them off when the character leaves. It also sends amp to each crystal in
 * range and 0 to the rest.
 */
using UnityEngine;

public class Amplifier : Crystal {

	public float moveamp = 3;
	public float jumpamp = 5;
	public float amp = 3;	

	void Start(){
		Setup();
	}

	void Update () {
		CrystalUpdate(1, 1);

		if (characterWithinRange()){
			// The flag keeps the bonus from being added again on every frame.
			if (!affecting_character){
				character.movespeed += moveamp;
				character.jumpspeed += jumpamp;
				affecting_character = true;
			}
		} else if (affecting_character) {
			character.movespeed -= moveamp;
			character.jumpspeed -= jumpamp;
			affecting_character = false;
		}

		foreach (var c in crystals){
			if (withinRange(c))
				c.Amplify(GetInstanceID(), amp);
			else
				c.Amplify(GetInstanceID(), 0);
		}
	}
}
