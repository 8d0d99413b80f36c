/*
 * When the lid lock has no key and its progress is between 170 and 190, triggers every Use on the
 * parent once and then removes itself.
 */
using UnityEngine;

public class LidLockThing : MonoBehaviour {

	public Transform lidlock;
	private UseRotateTo use;

	void Start(){
		use = lidlock.GetComponent<UseRotateTo>();
	}

	void Update(){
		if (!use.has_key &&
		    use.progress < 190 && use.progress > 170){
			Use[] cs = transform.parent.GetComponents<Use>();
			foreach (var c in cs)
				c.OnUse();
			Destroy(this);
		}
	}
}
