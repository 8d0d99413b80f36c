/*
 * Runs in the editor as well as in play, and every frame gives each SavableObject a uid. Objects
 * that already have one are registered and the highest uid is found; objects with -1 then get
 * consecutive numbers above it. When autoCreateSavableObjects is set, objects without a
 * SavableObject get one added; when it is cleared, those added ones are destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode()]
public class MaintainUniqueIDs : MonoBehaviour {
	public bool autoCreateSavableObjects;
	
	private List<SavableObject> autoAddedObjects = new List<SavableObject>();
	
	Hashtable savableObjects = new Hashtable();
	int maxUID = -1;
	
	private void updateList(){
		if(autoCreateSavableObjects){
			createSavableObjects();
		}
		else{
			removeSavableObjects();
			maxUID = -1;
		}
		
		SavableObject[] all = FindObjectsOfType(typeof(SavableObject)) as SavableObject[];
		
		foreach(SavableObject so in all){
			if(so.uid == -1){continue;}
			addObject(so);
			if(so.uid > maxUID){
				maxUID = so.uid;
			}
		}
		// For example, existing uids 0 and 3 make the next free uid 4, so two new objects get 4
		// and 5.
		maxUID++;
		
		foreach(SavableObject so in all){
			if(so.uid != -1){continue;}
			so.uid = maxUID++;
			addObject(so);
		}
	}
	
	private void createSavableObjects(){
		Transform[] components = FindObjectsOfType(typeof(Transform)) as Transform[];
		foreach(Transform component in components){
			SavableObject s = component.GetComponent<SavableObject>();
			if(s == null){
				component.gameObject.AddComponent<SavableObject>();
				autoAddedObjects.Add(component.GetComponentInChildren<SavableObject>());
			}
		}
	}
	
	private void removeSavableObjects(){
		foreach(SavableObject s in autoAddedObjects){
			DestroyImmediate(s);
		}
		autoAddedObjects.Clear();
	}
	
	private void addObject(SavableObject so){
		if(!savableObjects.ContainsKey(so.uid)){
			
			savableObjects.Add(so.uid, so);
		}
		else if(savableObjects[so.uid] != so){
			print("two different objects have the same UniqueID!");
		}
	}

	// Use this for initialization
	void Start () {
		updateList();
	}
	
	// Update is called once per frame
	void Update () {
		updateList();
	}
}
