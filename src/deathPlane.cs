using UnityEngine;

public class deathPlane : MonoBehaviour {
	RigidController character;
	// Use this for initialization
	void Start () {
	//set up variables to accses the character and the character's health
	character = FindObjectOfType (typeof (RigidController)) as RigidController;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//the character dies if touched by this object;
	//other gameObjects in challege are deleted
	void OnTriggerEnter (Collider other){
	
		// The player is identified by its collider type being a CapsuleCollider on the player found at start.
		string colliderType = other.GetType().ToString();
		string capsuleType = "UnityEngine.CapsuleCollider";
		//change if collision object is FPS Player
		if(colliderType == capsuleType && other.gameObject == character.gameObject){
		Health healthMeter = character.GetComponent<Health>(); 
		// Zero health kills the player.
		healthMeter.health = 0;
		}
		//destroy garbage pieces
		else
		{
			// Any other collider's object is destroyed.
			Destroy(other.gameObject);
		}
	}
}
