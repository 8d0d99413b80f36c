/*
 * Spins the object about angle by rate degrees each physics step, and disables itself if it has a
 * non-kinematic Rigidbody.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    public Vector3 angle = Vector3.up;
    public float rate = 0.1f;
	
	void FixedUpdate () {
		if(rigidbody && !rigidbody.isKinematic) {
			enabled = false;
			return;
		}
        transform.Rotate(angle, rate);
	}
}
