/*
 * Slides this object along a direction by distance, one speed step per physics tick, and each use
 * toggles between moving out and moving back.
 */
using UnityEngine;

public class UseMoveTo : Use 
{
	public Vector3 direction = Vector3.down;
	public float speed = 0.01f;
	public float distance = 3;
	public bool relative;
	public float left;
	bool moving;
	bool transformed;

	void FixedUpdate()
	{
		if(left > 0)
		{
			transform.position += direction.normalized * speed;
			left-=speed;
			if(audio && !audio.isPlaying)
				audio.Play();
		}
		if(left <= 0 && moving)
		{
			moving = false;
			// Flipping on arrival makes the next use travel back the way it came.
			direction = -direction;
			left = 0;
			if(audio && audio.isPlaying)
				audio.Stop();
		}
	}

	public override void OnUse ()
	{
		if(relative && !transformed)
		{
			direction = transform.TransformDirection(direction);
			transformed = true;
		}
		if(left>0)
		{
			direction = -direction;
		}

		left = distance - left;

		moving = true;
	}

	public override void OnRemoveKey ()
	{
		OnUse();
	}
}
