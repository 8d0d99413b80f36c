using UnityEngine;

/// <summary>
/// Crystal that only switches room lights and dims under dampening.
/// </summary>
public class LightCrystal : Crystal {
	

	// Use this for initialization
	void Start () {
		Setup();
	}
	
	// Update is called once per frame
	void Update () {
		CrystalUpdate();
	}
	
	
}
