/*
 * Fades this object's point light linearly to zero over life seconds. It then disables any Life,
 * Attracter or Amplifier on the object, makes the scene's Pickup drop what it holds, and disables
 * itself.
 */
using UnityEngine;

public class Decay : MonoBehaviour {
	public float life = 5f;
	float endtime;

	// Use this for initialization
	void Start () {
		if(!light){
			gameObject.AddComponent<Light>();
		}
		light.type = LightType.Point;
		endtime = Time.time + life;
	}
	
	public void SetLife(float l){
		life = l;
		endtime = Time.time + life;
	}
	
	// Update is called once per frame
	void Update () {
		// For example, life 5 with 2 seconds left gives an intensity of 0.4.
		light.intensity = (endtime-Time.time)/life;
		if(endtime <= Time.time){
			Life lifecrystal = transform.GetComponent<Life>();
			if(lifecrystal){
				lifecrystal.enabled = false;
			}
			Attracter attr = transform.GetComponent<Attracter>();
			if(attr){attr.enabled = false;}
			Amplifier amp = transform.GetComponent<Amplifier>();
			if(amp){amp.enabled = false;}
			Pickup pickup = FindObjectOfType(typeof(Pickup)) as Pickup;
			pickup.Drop();
			enabled = false;
		}
	}
	
	
}
