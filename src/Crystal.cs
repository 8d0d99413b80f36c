/*
 * Tracks the Room triggers a crystal overlaps and joins their roomID values into inRooms. It asks
 * the scene's lightControl to turn it on when one of those rooms is in lc.currentRooms, and off
 * otherwise. Other crystals write per-source amounts into the amplifier and dampener tables, which
 * subclasses sum each frame to scale their effects. Any positive dampen total sets every child
 * Light to zero. Subclasses call Setup from Start, which finds the player, all crystals and rooms
 * and the lightControl and empties both tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Crystal : SavableObject {
	public float range = 10f;
	public bool autoSelectRooms;
	public string inRooms;
	public Room[] allRooms;
	private lightControl lc;
	public Crystal[] crystals;
	protected RigidController character;
	public bool affecting_character = false;
	/// <summary>
	/// Keyed by the source's int ID, holding a float amount; a source sends 0 to remove its entry.
	/// </summary>
	public Hashtable dampeners = new Hashtable();
	public Hashtable amplifiers = new Hashtable();
	public List<Room> roomsWereIn = new List<Room>();
	private bool dampenedTriggered = false;
	private AudioSource dampenedDialog;
	public virtual void Clear(){}
	
	public void updateRooms(){
		inRooms = string.Empty;
		// For rooms with IDs A and B this gives "A,B"; with no rooms it stays empty.
		if(roomsWereIn.Count > 0){
			inRooms = roomsWereIn[0].roomID;
			for(int i = 1; i < roomsWereIn.Count; i++){
				inRooms += "," + roomsWereIn[i].roomID;
			}
		}
		
		if(lc != null && lc.currentRooms.Count > 0){
			foreach(Room r in lc.currentRooms){
				foreach(Room r2 in roomsWereIn){
					if(r == r2){
						lc.turnOn(this);
						// Returning here skips the turnOff below, so one shared room is enough to
						// stay on.
						return;
					}
				}
			}
		}
		
		if(lc != null){
			lc.turnOff(this);
		}
	}
	
	void OnTriggerEnter(Collider c){
		Room r = c.transform.GetComponentInChildren(typeof(Room)) as Room;
		if(r != null){
			// The list holds each room once, but addCrystal is called on every entry.
			if(!roomsWereIn.Contains(r)){
				roomsWereIn.Add(r);
			}
			r.addCrystal(this);
			updateRooms();
		}
	}
	
	void OnTriggerExit(Collider c){
		Room r = c.transform.GetComponentInChildren(typeof(Room)) as Room;
		if(r != null){
			if(roomsWereIn.Contains(r)){
				roomsWereIn.Remove(r);
			}
			r.removeCrystal(this);
			updateRooms();
		}
	}

	void updateLighting (float val = 1, float max = 1, float dampen = 0) {
		float value = 0f;
		// With dampening the light is off; otherwise, for example current 50 of max 200, the
		// intensity is 0.25.
		if(dampen > 0){value = 0;}
		else{value = val / max;}
		
		Light[] l = GetComponentsInChildren<Light>();
		foreach(Light li in l){
			li.intensity = value;
		}
	}
	
	public void CrystalUpdate(float val = 1, float max = 1){
		float damp = totalDampen();
		updateLighting(val, max, damp);
		
		// The dampen dialog plays only once, on the first update with a positive dampen total.
		if(dampenedDialog != null && !dampenedTriggered && damp > 0){
			dampenedTriggered = true;
			dampenedDialog.Play();
		}
	}
	
	public void Amplify(int id, float amount = 1){
		// An amount of 0 removes the source; any other amount replaces its previous value, so a
		// source that reports every frame doesn't stack.
		if(amount == 0){
			if(amplifiers.ContainsKey(id)){
				amplifiers.Remove(id);
			}
			return;
		}
		if(amplifiers.ContainsKey(id)){
			amplifiers[id] = amount;
		}
		else{
			amplifiers.Add(id, amount);
		}
	}
	
	public void Dampen(int id, float amount = 1){
		if(amount == 0){
			if(dampeners.ContainsKey(id)){
				dampeners.Remove(id);
			}
			return;
		}
		if(dampeners.ContainsKey(id)){
			dampeners[id] = amount;
		}
		else{
			dampeners.Add(id, amount);
		}
	}
	
	public float totalAmplify(){
		float amplifier = 0;
		foreach(float f in amplifiers.Values){
			amplifier += f;
		}
		return amplifier;
	}
	
	public float totalDampen(){
		float dampener = 0;
		foreach(float f in dampeners.Values){
			dampener += f;
		}
		return dampener;
	}
	public bool withinRange(Crystal other){
		Vector3 otherPos = other.transform.position;
		Vector3 thisPos = transform.position;
		float dist = Vector3.Distance(otherPos, thisPos);
		if(dist < range && other != this){
			return true;
		}
		return false;
	}
	
	public bool characterWithinRange(){
		Vector3 otherPos = character.transform.position;
		Vector3 thisPos = transform.position;
		float dist = Vector3.Distance(otherPos, thisPos);
		if(dist < range){
			return true;
		}
		return false;
	}
	public float distanceFromCharacter(){
		if(character == null){
			character = FindObjectOfType(typeof(RigidController)) as RigidController;
		}
		Vector3 otherPos = character.transform.position;
		Vector3 thisPos = transform.position;
		float dist = Vector3.Distance(otherPos, thisPos);
		return dist;
	}
	protected void Setup(){
		// For example, range 10 gives the audio a max distance of 20.
		if(audio){audio.maxDistance = range*2;}
		character = FindObjectOfType(typeof(RigidController)) as RigidController;
		crystals = FindObjectsOfType(typeof(Crystal)) as Crystal[];
		allRooms = FindObjectsOfType(typeof(Room)) as Room[];
		lc = FindObjectOfType(typeof(lightControl)) as lightControl;
		amplifiers.Clear();
		dampeners.Clear();
		AudioSource[] sources = transform.GetComponentsInChildren<AudioSource>();
		foreach(AudioSource s in sources){
			// If several children have this name, the last one found is used.
			if(s.name == "dampenDialog"){
				dampenedDialog = s;
			}
		}
	}
}
