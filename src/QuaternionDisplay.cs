/*
 * Copies the transform's rotation and its angle-axis form into public fields each frame, in the
 * editor too.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class QuaternionDisplay : MonoBehaviour {
	
	public Quaternion rotation;
	public float angle;
	public Vector3 axis;

	void Update () {
		transform.rotation.ToAngleAxis(out angle, out axis);
		rotation = transform.rotation;
	}
}
