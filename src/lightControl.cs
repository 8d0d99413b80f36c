/*
 * Tracks which rooms this object is inside and lights the crystals of those rooms. Crystals of
 * rooms just left go dark unless they also belong to a current room. Start switches off crystals
 * that don't select their own rooms, and countLightsOn rebuilds the list and count of lit crystals
 * after each change.
 */
using UnityEngine;
using System.Collections.Generic;

public class lightControl : MonoBehaviour {
public List<Crystal> enabledCrystals = new List<Crystal>();
public int numLightsEnabled;
public List<Room> currentRooms = new List<Room>();
Room[] allRooms;
Crystal[] allCrystals;

// Use this for initialization
	void Start () {
		// Rooms and crystals are gathered only here, so objects created later are not tracked.
		allRooms = FindObjectsOfType (typeof(Room)) as Room[];
		allCrystals = FindObjectsOfType (typeof(Crystal)) as Crystal[];
		foreach(Crystal crystal in allCrystals)
		{
			if(crystal.autoSelectRooms == true)
			{
				crystal.updateRooms();
			}
			else{
				// Crystals that don't pick their rooms start dark, or lit if they belong to no
				// room.
				turnOff(crystal);
			}
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;
		List<Room> temp_currentRooms = new List<Room>();
		
		
		//figure out which rooms I'm currently in
		foreach(Room aRoom in allRooms)
		{
			if(aRoom.insideRoom(pos))
			{
				temp_currentRooms.Add(aRoom);
			}
		}
		if(temp_currentRooms == currentRooms)
		{
			print ("nothing's changed");
		}
		else{	
			//delete the rooms you're not in currently
			List<Room> deleteRoomList = new List<Room>();
			// Rooms left are those in the old list missing from the new one; rooms entered are the
			// reverse.
			foreach(Room oldRoom in currentRooms)
			{
				if(!temp_currentRooms.Contains(oldRoom))
					deleteRoomList.Add(oldRoom);
			}
			
			//collect the rooms you're going into
			List<Room> turnOnRoomList = new List<Room>();
			foreach(Room theTempRoom in temp_currentRooms)
			{
				if(!currentRooms.Contains(theTempRoom))
					turnOnRoomList.Add(theTempRoom);
			}
			
			//add new crystals to the candidates
			List<Crystal> crystalsInCurrentRooms = new List<Crystal>();
			foreach(Room currentRoom in temp_currentRooms)
			{
				List<Crystal> roomCrystals = currentRoom.GetCrystals();
				crystalsInCurrentRooms.InsertRange(crystalsInCurrentRooms.Count, roomCrystals);
			}
			
			List<Crystal> crystalsInDeletedRooms = new List<Crystal>();
			foreach(Room theDeletedRoom in deleteRoomList)
			{
				List<Crystal> deletedRoomCrystals = theDeletedRoom.GetCrystals();
				crystalsInDeletedRooms.InsertRange(crystalsInDeletedRooms.Count, deletedRoomCrystals);
			}
			
			//check within crystals for candidates
			foreach(Crystal candidate in crystalsInCurrentRooms)
			{
				// A crystal that is also in a room still occupied is kept out of the turn-off
				// list, with one copy removed per occurrence.
				if(crystalsInDeletedRooms.Contains(candidate))
				{
					crystalsInDeletedRooms.Remove(candidate);
				}
			}
			
			
			//toggle appropriate crystals
			
			foreach(Crystal crystal in crystalsInCurrentRooms)
			{
				// Crystals of all current rooms are switched on in each pass, not only those of
				// newly entered rooms.
				turnOn(crystal);
			}
			
			foreach(Crystal crystal in crystalsInDeletedRooms)
			{
				turnOff(crystal);
			}
			
		
						
			//forget the oldRooms and set the oldRooms to currentRooms
			currentRooms = temp_currentRooms;
			countLightsOn();
		}
		
		
	}
	/// <summary>
	/// A crystal counts as lit if any child light is enabled, and enabledCrystals is rebuilt from
	/// scratch each time.
	/// </summary>
	void countLightsOn()
	{
		int lightsOnCount = 0;
		enabledCrystals.Clear();
		foreach(Crystal crystal in allCrystals)
		{
			bool foundEnabled = false;
			Light[] allLights = crystal.GetComponentsInChildren<Light>();
			foreach(Light light in allLights){
				if(light.enabled){
					foundEnabled = true;
				}
			}
			if(foundEnabled)
			{
				enabledCrystals.Add(crystal);
				lightsOnCount += 1;
			}
		}
		numLightsEnabled = lightsOnCount;
	}
	public void turnOff(Crystal crystal)
	{
		// A crystal belonging to no room is never left dark: turning it off lights it instead.
		if(crystal.inRooms.Length == 0)
		{
			turnOn(crystal);
		}
		else
		{
			Light[] lights = crystal.GetComponentsInChildren<Light>();
			foreach(Light light in lights){
				light.enabled = false;
			}
		}
			
	}
	public void turnOn(Crystal crystal)
	{
		Light[] lights = crystal.GetComponentsInChildren<Light>();
		foreach(Light light in lights){
			light.enabled = true;
		}
			
	}
	
}
