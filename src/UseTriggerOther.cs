/*
 * Forwards use and key removal to every Use component on another object, plays each one's use
 * sound, and mirrors the text of its first Use.
 */
using UnityEngine;

public class UseTriggerOther : Use 
{
	public Transform other;

	public override void OnUse ()
	{
		Use[] us = other.GetComponents<Use>();
		foreach(Use u in us)
		{
			if(u)
				u.OnUse();
			if(u.audio && u.on_use)
				u.audio.PlayOneShot(u.on_use);
		}
	}

	public override void OnRemoveKey ()
	{
		Use[] us = other.GetComponents<Use>();
		foreach(Use u in us)
		{
			if(u)
				u.OnRemoveKey();
			if(u.audio && u.on_use)
				u.audio.PlayOneShot(u.on_use);
		}
	}

	void Update()
	{
		if(other)
		{
			use_text = other.GetComponent<Use>().use_text;
		}

	}
}
