/*
 * Once used, moves and rotates this object toward the target's pose each physics tick until both
 * match, then stops.
 */
using UnityEngine;

public class UseMoveToTransform : Use 
{
	public Transform target;
	bool triggered = false;
	public float move_speed = 0.2f;
	public float rotation_speed = 0.002f;
	float rotation_progress;
	float move_length;

	public override void OnUse ()
	{
		triggered = true;
		move_length = (target.position-transform.position).magnitude;
	}

	void FixedUpdate()
	{
		if(triggered)
		{
			if(transform.position != target.position)
			{
				Vector3 move_vector = (target.position-transform.position);				

				// The step is capped at the remaining gap, so the object lands on the target
				// instead of overshooting it.
				move_vector = move_vector.normalized * Mathf.Min(move_speed, move_vector.magnitude);
				transform.position += move_vector;
				move_length -= move_speed;
			}
			if(transform.rotation != target.rotation)
			{
				// The lerp factor grows by rotation_speed each tick and resets to zero while idle.
				transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, rotation_progress);
				rotation_progress+=rotation_speed;
			}
			if(move_length < 0 && transform.rotation == target.rotation)
			{
				triggered = false;
			}
		}else{
			rotation_progress = 0;
		}

	}

}
