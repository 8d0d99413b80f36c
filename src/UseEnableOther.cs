/*
 * Toggles whether another object's Use component can be triggered by the player, and replays that
 * component's use sound on both enabling and disabling.
 */
using UnityEngine;

public class UseEnableOther : Use 
{
	public Transform other;

	public override void OnUse ()
	{
		Use u = other.GetComponent<Use>();
		if(u)
		{
			u.isPlayerTriggerable = true;
		}
		if(u && u.audio && u.on_use)
			u.audio.PlayOneShot(u.on_use);
	}

	public override void OnRemoveKey ()
	{
		Use u = other.GetComponent<Use>();
		if(u)
		{
			u.isPlayerTriggerable = false;
		}
		if(u && u.audio && u.on_use)
			u.audio.PlayOneShot(u.on_use);
	}

	void Update()
	{
		use_text = other.GetComponent<Use>().use_text;
	}
}
