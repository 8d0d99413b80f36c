using UnityEngine;

// this should trigger close animation on pass through back of door

public class CloseDoor : MonoBehaviour {

	void OnTriggerExit(Collider c){
		// Closes the parent door only when the "FPS" object leaves this trigger while the door is
		// open.
		if (c.name == "FPS"){
			UseAnimation a = transform.parent.
				GetComponent<UseAnimation>();
			if (a && a.open){
				a.OnUse();
				if (a.audio && a.on_use)
					a.audio.PlayOneShot(a.on_use);
			}
		}
	}

}
