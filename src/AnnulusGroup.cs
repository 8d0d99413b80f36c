/*
 * Runs a three-ring puzzle as a stage counter. Each stage waits for one up/down combination of the
 * red, blue and green AnnulusMember rings, then calls OnUse on some of the light movers. After the
 * third combination, each ring gets a new UseMoveTo that lowers it 4 units, and its AnnulusMember
 * is destroyed. That leaves stage at 4, which no branch matches.
 */
using UnityEngine;

public class AnnulusGroup : MonoBehaviour {

	public Transform red, green, blue;
	private AnnulusMember _r, _b, _g;
	public Transform red_light;
	public Transform blue_light;
	public Transform green_light;
	private UseMoveTo rl, bl, gl;

	public int stage = 0;


	void Start(){
		_r = red.GetComponent<AnnulusMember>();
		_b = blue.GetComponent<AnnulusMember>();
		_g = green.GetComponent<AnnulusMember>();
		rl = red_light.GetComponent<UseMoveTo>();
		bl = blue_light.GetComponent<UseMoveTo>();
		gl = green_light.GetComponent<UseMoveTo>();
		rl.OnUse();
		bl.OnUse();
		gl.OnUse();
	}

	void Update () {
		// This runs only on the first Update, after Start has called OnUse on all three lights, so
		// the red light gets a second call.
		if (stage == 0){
			rl.OnUse();
			stage = 1;
		}
		// Stage 1 needs red up with blue and green down. Stage 2 needs red down with blue and
		// green up. Stage 3 needs red and blue up with green down.
		if (stage == 1 && _r.up && !_b.up && !_g.up){
			rl.OnUse();
			bl.OnUse();
			gl.OnUse();
			stage = 2;
		}
		if (stage == 2 && !_r.up && _b.up && _g.up){
			rl.OnUse();
			gl.OnUse();
			stage = 3;
		}
		if (stage == 3 && _r.up && _b.up && !_g.up){
			red.gameObject.AddComponent<UseMoveTo>();
			var use = red.GetComponent<UseMoveTo>();
			use.direction = Vector3.down;
			use.distance = 4;
			use.speed = 0.02f;
			use.one_shot = true;
			use.OnUse();
			blue.gameObject.AddComponent<UseMoveTo>();
			use = blue.GetComponent<UseMoveTo>();
			use.direction = Vector3.down;
			use.distance = 4;
			use.speed = 0.02f;
			use.one_shot = true;
			use.OnUse();
			green.gameObject.AddComponent<UseMoveTo>();
			use = green.GetComponent<UseMoveTo>();
			use.direction = Vector3.down;
			use.distance = 4;
			use.speed = 0.02f;
			use.one_shot = true;
			use.OnUse();

			// Once these are gone no ring reports up or down any more, and stage 4 ends the
			// sequence.
			Destroy(_r);
			Destroy(_g);
			Destroy(_b);

			stage = 4;

		}
	}
}
