using UnityEngine;

public class UseScale : Use 
{
	public float scale_amount = 2;
	public float scale_speed = 0.01f;
	float left;
	bool scaling;

	public override void OnUse ()
	{
		// A use mid-scale reverses, and the remaining amount is what was already scaled.
		if(left>0)
			scale_speed = -scale_speed;
		
		left = scale_amount - left;

		scaling = true;
	}

	public override void OnRemoveKey ()
	{
		OnUse();
	}


	void FixedUpdate()
	{
		if(left > 0)
		{
			transform.localScale += Vector3.one * scale_speed;
			// Absolute value because the speed sign carries the direction.
			left-=Mathf.Abs(scale_speed);
		}
		if(left <= 0 && scaling)
		{
			left = 0;
			scaling = false;
			// Flipped at the end so the next use scales the other way.
			scale_speed = -scale_speed;
		}
	}

}
