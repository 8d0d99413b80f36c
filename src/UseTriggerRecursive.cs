using UnityEngine;

public class UseTriggerRecursive : Use 
{

	public override void OnUse ()
	{
		// Starts from the hierarchy root so every Use under it fires, including siblings and
		// parents.
		RecursiveUse(transform.root);
	}

	void RecursiveUse(Transform t)
	{
		Use[] us = t.GetComponents<Use>();
		foreach(Use u in us)
		{
			// Skips itself and every other recursive trigger, which would fire the same tree back.
			if(!(u is UseTriggerRecursive))
				u.OnUse();
		}
		foreach(Transform child in t)
		{
			RecursiveUse(child);
		}
	}

	public override void OnRemoveKey ()
	{
		RecursiveRemoveKey(transform.root);
	}
	
	void RecursiveRemoveKey(Transform t)
	{
		Use[] us = t.GetComponents<Use>();
		foreach(Use u in us)
		{
			if(!(u is UseTriggerRecursive))
				u.OnRemoveKey();
		}
		foreach(Transform child in t)
		{
			RecursiveRemoveKey(child);
		}
	}
}
