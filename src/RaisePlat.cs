/*
 * Once used, and once other's UseMoveTo has nothing left to move, removes every Use from other and
 * raises it by distance, 0.01 per physics step.
 */
using UnityEngine;

public class RaisePlat : Use {

	public Transform other;
	private Vector3 direction = Vector3.up;
	private float speed = 0.01f;
	public float distance = 10f;

	private Vector3 start;
	private float left;
	private bool triggered = false;
	private bool gotmahkey = false;

	public override void OnUse(){
		gotmahkey = true;
	}

	void FixedUpdate(){
		if (!triggered && gotmahkey &&
		    other.GetComponent<UseMoveTo>().left <= 0){
			triggered = true;
			left = distance;
			foreach (var o in Game.GetComponentsRecursive<Use>(other))
				Destroy(o);

		}
		// With distance 10, the climb takes 1000 physics steps.
		if (triggered && left > 0){
			other.position += direction*speed;
			left -= speed;
		}
	}
}
