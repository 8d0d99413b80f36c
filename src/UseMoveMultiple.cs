/*
 * Moves every target together along one direction in fixed steps. Each use starts the travel or
 * reverses it, and FixedUpdate advances all targets and runs each target's audio.
 */
using UnityEngine;

public class UseMoveMultiple : Use 
{
	public Vector3 direction = Vector3.up;
	public Transform[] targets;
	public float speed = 0.01f;
	public float distance = 3;
	public bool relative;
	float left;
	bool transformed;
	bool moving;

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
		// A use mid-move travels back only what was already covered: with distance 3 and 1 left,
		// the new left is 2.
		left = distance - left;
		direction = direction.normalized * speed;
		moving = true;
	}

	public override void OnRemoveKey ()
	{
		OnUse();
	}

	void FixedUpdate()
	{
		if(left > 0)
		{
			foreach(Transform t in targets)
			{
				t.position += direction;
				if(t.audio && !t.audio.isPlaying)
					t.audio.Play();
			}
			left-=speed;
		}
		if(left <= 0 && moving)
		{
			foreach(Transform t in targets)
			{
				if(t.audio && t.audio.isPlaying)
					t.audio.Stop();
			}
			left = 0;
			direction = -direction;
			moving = false;
		}
	}
}
