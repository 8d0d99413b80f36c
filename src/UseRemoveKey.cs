/*
 * Detaches this key object, gives it a rigidbody if it has a collider, tells the parent Use its
 * key is gone, then removes itself.
 */
using UnityEngine;

public class UseRemoveKey : Use 
{
	public Use parent_ref;

	public override void OnUse ()
	{
		if(collider && !rigidbody)
		{
			gameObject.AddComponent<Rigidbody>();
		}
		transform.parent = null;
		parent_ref.has_key = false;
		parent_ref.OnRemoveKey();

		if(parent_ref.on_key_remove)
		{
			if(!parent_ref.audio)
				parent_ref.gameObject.AddComponent<AudioSource>();
			parent_ref.audio.PlayOneShot(parent_ref.on_key_remove);
		}
		Destroy(this);

	}
}
