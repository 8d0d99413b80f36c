/*
 * Orbits the object about world up by rate degrees each physics step, around a pivot fixed at
 * Start as its position plus point.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour {
    public Vector3 point;
    public float rate = 0.1f;

    Vector3 axis;

    void Start() {
        axis = transform.position + point;
    }

	void FixedUpdate () {
        transform.RotateAround(axis, Vector3.up, rate);
	}
}
