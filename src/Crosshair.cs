/*
 * Sets the crosshair texture each frame. cross_select shows when a camera ray within pickup
 * distance hits a player-triggerable Use, a Use keyed by the held item, or a rigidbody lighter
 * than 2 while nothing is held. Otherwise cross shows.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour {

	public Texture cross;
	public Texture cross_select;

	private Pickup pickup;
	private Camera cam;

	void Start () {
		pickup = FindObjectOfType(typeof(Pickup)) as Pickup;
		cam = FindObjectOfType(typeof(Camera)) as Camera;
	}
	
	// Update is called once per frame
	void Update () {

		var hits = Physics.RaycastAll(cam.transform.position, cam.transform.forward, pickup.pickupdist);
		foreach (var h in hits){
			// Use components are gathered recursively from each hit transform.
			var us = Game.GetComponentsRecursive<Use>(h.transform);
			foreach (var u in us)
				if (u.isPlayerTriggerable ||
				    (pickup.held && pickup.held == u.key_reference)){
						guiTexture.texture = cross_select;
						return;
				}
			if (!pickup.held && h.rigidbody &&
			    h.rigidbody.mass < 2){
						guiTexture.texture = cross_select;
						return;
			}
		}
		guiTexture.texture = cross;
	}
}
