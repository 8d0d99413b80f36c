/*
 * Once every transform in keys holds a key in its Use, triggers this object's Use and removes
 * itself.
 */
using UnityEngine;

[RequireComponent(typeof(UseMoveTo))]
public class Throne : MonoBehaviour {

	public Transform[] keys;

	void Start () {
	
	}

	void Update(){
		// With an empty keys array this stays true and fires on the first frame.
		bool all = true;
		foreach (var k in keys)
			if (!k.GetComponent<Use>().has_key)
				all = false;
		
		if (all){
			GetComponent<Use>().OnUse();
			Destroy(this);
		}
	}
}
