/*
 * A crystal that, each physics step, pushes the character and every rigidbody within range plus
 * amplify away from itself. The push is force scaled up by the total amplification and down by the
 * total dampening. Any dampener turns the effect off unless an amplifier is also present. With
 * characterVerticalForce set, the character is pushed straight up instead.
 */
using UnityEngine;

public class Attracter : Crystal {

	public float force = 5f;
	public bool characterVerticalForce = false;

	public float actingForce = 1f;
	
	private bool firstPass = true;
	
	void Start(){
		character = FindObjectOfType(typeof(RigidController))
			as RigidController;
		Setup();
		actingForce = force;
	}
	
	void FixedUpdate () {

		// skips one pass so that it resizes correctly
		// annoying, but necessary
		if (firstPass){
			firstPass = false;
			return;
		}

		float amplify = totalAmplify();
		float dampen = totalDampen();
		// Example: force 5, amplify 1, dampen 0.5 gives 5 + 5 - 2.5 = 7.5. CrystalUpdate gets this
		// value before the clamp below, so it can see a negative one.
		actingForce = force + force*amplify - force*dampen;
		CrystalUpdate(actingForce, force);
		if (actingForce < 0)
			actingForce = 0;

		bool flipped = false;
		if (amplifiers.Count != 0 && dampeners.Count != 0)
			flipped = true;

		// Dampeners with no amplifier present end the step here.
		if (dampeners.Count != 0 && !flipped) return;

		// by character:
		if (characterWithinRange() && 
		    character.GetComponent<Pickup>().held != transform){
			Vector3 dir;
			if (characterVerticalForce)
				dir = new Vector3(0, 1, 0);
			else {
				dir = character.transform.position - 
				transform.position;
				dir.Normalize();
				// A 0.2 upward tilt before renormalizing makes the push lift the character
				// slightly.
				dir += new Vector3(0, 0.2f, 0);
					dir.Normalize();
			}
			dir *= actingForce;
			// On the ground the push is eight times stronger and horizontal only.
			if (character.Grounded){
				dir *= 8;
				dir.y = 0;
			}
			character.rigidbody.AddForce(dir);
		}

		// by objects (repeat)
		foreach (var c in Physics.OverlapSphere(transform.position, range + amplify)){
			// The character is skipped here because it is handled above, and so is anything
			// without a rigidbody.
			if (c.gameObject.name == "FPS" || !c.rigidbody)
				continue;

			var dir = c.transform.position - transform.position;
			dir.Normalize();
			dir *= actingForce;
			c.rigidbody.AddForce(dir);
		}
	}
}
