using UnityEngine;

/// <summary>
/// This program controls the animation of the door.
/// Open - boolean value for the door to know whether the door is open or closed
/// anim - animation variable to be able to play and stop the animation
/// </summary>
public class UseAnimation : Use
{
	public bool open;
	private Animation anim;

	protected override void init()
	{
		anim = transform.root.animation;
		// Start at the end of the clip and play backwards so the door settles in its closed pose
		// when the scene loads.
		anim["Default Take"].time = anim["Default Take"].length;
		anim["Default Take"].speed = -1;
		anim.Play();
	}
	
	public override void OnUse ()
	{
		if(!open)
		{
			// Opening plays forward from frame zero; closing plays in reverse from the end.
			anim["Default Take"].time = 0;
			anim["Default Take"].speed = 1;
		}
		else
		{
			anim["Default Take"].time = anim["Default Take"].length;
			anim["Default Take"].speed = -1;
		}
		anim.Play();
		open = !open;
	}
	
	/// <summary>
	/// Removing the key toggles the door the same way a use does.
	/// </summary>
	public override void OnRemoveKey ()
	{
		OnUse();
	}

	/// <summary>
	/// sets the use text to the action the door will perform next
	/// </summary>
	void Update()
	{
		if(!open)
			use_text = "Open";
		else
			use_text = "Close";
	}
	
}
