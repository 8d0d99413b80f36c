/*
 * Rotates this object about an axis between zero and degrees, and each use flips the direction.
 * Progress tracks the degrees turned, and a stoppable one halts when its key is removed.
 */
using UnityEngine;

public class UseRotateTo : Use 
{
	public Vector3 axis = Vector3.up;
	public float degrees = 80;
	public float speed = 1;
	public float progress;
	/// <summary>
	/// It starts reversed, so the first use rotates forward.
	/// </summary>
	public bool reversed = true;
	public bool stoppable;
	bool stopped = true;

	public override void OnUse ()
	{
		reversed = !reversed;
		if(stoppable)
			stopped = false;
	}

	public override void OnRemoveKey ()
	{
		if(stoppable)
			stopped = true;
		else
			base.OnRemoveKey ();
	}

	void FixedUpdate()
	{
		// Audio runs only while the angle is strictly between the two ends.
		if(progress > 0 && progress < degrees)
		{
			if(audio && !audio.isPlaying)
				audio.Play();
		}
		else if(progress <= 0 || progress >= degrees)
		{
			if(audio && audio.isPlaying)
				audio.Stop();
		}
		if(stoppable && stopped)
		{
			return;
		}
		else if(!reversed)
		{
			if(progress < degrees)
			{
				transform.Rotate( axis, speed);
				progress+=speed;
			}
		}
		else// if reversed
		{
			if(progress >0)
			{
				transform.Rotate( axis, -speed);
				progress-=speed;
			}
		}
	}
}
