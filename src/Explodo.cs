/*
 * After OnUse, for explode_time seconds, brightens its light toward 1 and applies explosion force
 * to rigidbodies within 10 units. Afterwards the light fades, and the component disables itself
 * once the light is dark.
 */
using UnityEngine;

public class Explodo : Use {

	public float explode_time = 10f;
	public float force = 10000f;

	private float endtime;
	private bool triggered = false;
	private float rate = 0.1f;

	public override void OnUse(){
		if (!enabled) return;

		endtime = Time.time + explode_time;
		triggered = true;
	}

	void Update () {
		if (endtime > Time.time){
			if (light && light.intensity < 1){
				// Each frame closes 10% of the gap to 1; for example, 0.5 becomes 0.55.
				light.intensity += 
					(1-light.intensity)*rate;
			}


			var colliders = Physics.OverlapSphere(transform.position, 10);
			foreach (var c in colliders){
				if (c.rigidbody)
					c.rigidbody.AddExplosionForce(force, transform.position, 30);
			}
		} else {
			if (light)
				light.intensity -= light.intensity * rate;
		}

		if (triggered && endtime < Time.time && light && light.intensity <= 0)
			enabled = false;
	}
}
