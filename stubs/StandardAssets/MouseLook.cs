// A plain stand-in for the engine's standard first-person MouseLook script, written for these
// scripts: the look on the object named "FPS" turns it about the up axis by "Mouse X", every other
// look turns its object about its own right axis by "Mouse Y".
using UnityEngine;

public class MouseLook : MonoBehaviour {
	public float sensitivityX = 15;
	public float sensitivityY = 15;

	void Update () {
		if (name == "FPS")
			transform.Rotate(Vector3.up, Input.GetAxis("Mouse X") * sensitivityX);
		else
			transform.Rotate(Vector3.right, -Input.GetAxis("Mouse Y") * sensitivityY);
	}
}
