/*
 * Sets up when the forward rotation completes and clears it when fully reversed.
 */
using UnityEngine;

public class AnnulusMember : UseRotateTo {

	public bool up = false;

	void Update(){
		if (!up && !reversed && progress >= degrees)
			up = true;
		else if (up && reversed && progress <= 0)
			up = false;
	}
}
