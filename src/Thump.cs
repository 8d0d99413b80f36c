using UnityEngine;

/* Used with Sword.prefab, causes the sword to make a sound when it hits something (other than another rigidbody. (because then the other object
 * is probably something you destroy and you don't want your sword to make a sound when it destorys otherthings.
 */
[RequireComponent(typeof(AudioSource))]
public class Thump : MonoBehaviour {
	
	void OnCollisionEnter(Collision c) {
		// Hits on other rigidbodies stay silent; volume rises with speed, e.g. 1.5 gives 0.5, and
		// 3 or more is full.
		if(c.rigidbody == null) {
			audio.volume = rigidbody.velocity.magnitude/3.0f;
			audio.Play();
		}
	}
}
