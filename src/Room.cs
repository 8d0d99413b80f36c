/*
 * Groups Crystal objects by room. Start collects every Crystal whose comma-separated inRooms list
 * contains this roomID. The room's extent is the first BoxCollider on it or its children. Other
 * code can add or remove crystals and test whether a point lies inside.
 */
using System.Collections.Generic;
using UnityEngine;

public class Room : MonoBehaviour {
    public string roomID = string.Empty;
    private BoxCollider box;

    public List<Crystal> crystals = new List<Crystal>();

    // Use this for initialization
    void Start () {
        Crystal[] crystal_list = (FindObjectsOfType(typeof(Crystal)) as Crystal[]);

        foreach(Crystal c in crystal_list) {
            // Entries are compared exactly, so a space after a comma stops that name from
            // matching.
            string[] rooms = c.inRooms.Split(',');
            foreach(string room in rooms) {
                if(room == roomID) {
                    crystals.Add(c);
                }
            }
        }

        box = GetComponentInChildren<BoxCollider>();
	}

    public List<Crystal> GetCrystals() {
        return crystals;
    }

    public bool insideRoom(Vector3 point) {
        // Without a BoxCollider, no point counts as inside.
        if(box != null) {
            return box.bounds.Contains(point);
        }
        return false;
    }

    public void addCrystal(Crystal c) {
        // Duplicates are refused here, though Start adds a crystal twice if its list names this
        // room twice.
        if(! crystals.Contains(c)) {
            crystals.Add(c);
        }
    }

    public void removeCrystal(Crystal c) {
        if(crystals.Contains(c)) {
            crystals.Remove(c);
        }
    }
}
