using UnityEngine;

[RequireComponent(typeof(Light))]
public class DynamicLight : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// RequireComponent ensures a Light exists; this only switches it on.
		if(light){
			light.enabled = true;
		}
	
	}
	
	
}
