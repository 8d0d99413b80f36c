/*
 * Handles the player's Pickup button. A ray from the child camera, up to pickupdist, is checked
 * hit by hit for Use components on the hit object and its descendants; these are used, or given
 * the held key. Otherwise a hit rigidbody with mass below 2 is picked up, and if no hit does
 * anything, the held object is dropped. A held object rides on the camera, kinematic, as a trigger
 * and at 0.7 scale until Drop undoes this. Its uid is saved to XML and restored from it.
 */
using UnityEngine;
using System.Xml;

public class Pickup : SavableObject {
	public Transform held;
	Camera cam;
	public float pickupdist = 3;

	// Use this for initialization
	void Start () {
		cam = GetComponentInChildren<Camera>();
	}
	
	public void Hold (Transform obj) {
		if(held){return;}
		held = obj;
		if(held.rigidbody){
			held.rigidbody.useGravity = false;
			held.rigidbody.isKinematic = true;
		}
		if(held.collider){
			held.collider.isTrigger = true;
		}
		held.parent = cam.transform;
		held.localPosition = Vector3.forward * 0.5f + Vector3.down * 0.3f;
		held.localRotation = Quaternion.identity;
		// Drop divides by the same 0.7, so a scale of 1 goes to 0.7 and back to 1.
		held.localScale *= 0.7f;
		if(held.GetComponent<Rotate>()){
			Destroy(held.GetComponent<Rotate>());
		}
	}
	
	public void Drop (){
		if(held == null){return;}
		
		held.position = cam.transform.position + cam.transform.forward * 0.5f + Vector3.down * 0.5f;
		if(held.rigidbody){
			held.rigidbody.useGravity = true;
			held.rigidbody.isKinematic = false;
		}
		if(held.collider){
			held.collider.isTrigger = false;
		}
		held.rotation = Quaternion.identity;
		held.localScale /= 0.7f;
		held.parent = null;
		held = null;
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetButtonDown("Pickup")){
			RaycastHit[] hits = Physics.RaycastAll(cam.transform.position, cam.transform.forward, pickupdist);
			bool thingshappen = false;
			foreach(RaycastHit hit in hits){
				System.Collections.Generic.List<Use> uses = Game.GetComponentsRecursive<Use>(hit.transform);
				
				foreach(Use u in uses){
					// A Use with its own collider only answers to a ray that hit that collider.
					if(u.collider && u.collider != hit.collider){continue;}
					if(u.isPlayerTriggerable && !u.has_key){
						u.use();
						if(u is UseRemoveKey){
							Hold(u.transform);
						}
						thingshappen = true;
					}
					else if(held && u.key_reference == held){
						u.Key(held);
						// Undoes Hold's shrink and lets go of the key without Drop, leaving the
						// rest to Key.
						held.localScale /= 0.7f;
						held = null;
						
						thingshappen = true;
					}
				}
				if(held == null && hit.rigidbody && hit.rigidbody.mass < 2){
					Hold(hit.transform);
					thingshappen = true;
				}
				
				// The first hit that does something ends the press, so later hits are ignored and
				// nothing is dropped.
				if(thingshappen){
					return;
				}
			}
			if(!thingshappen){
				Drop();
			}
		}
		return;
	}
	
	public override void WriteXMLContent(XmlWriter writer){
		if(held != null){
			// Saves the uid of the first SavableObject on or under the held object, if there is one.
			SavableObject thing = held.GetComponentInChildren(typeof(SavableObject)) as SavableObject;
			if(thing == null){return;}
			int uid = thing.uid;
			writer.WriteElementString("held", uid.ToString());
			writer.WriteWhitespace("\n");
		}
	}
	
	public override void ReadXmlContent(XmlReader reader){
		// Dropping first means a save without a held element leaves nothing in hand.
		Drop();
		bool exists = reader.ReadToNextSibling("held");
		if(!exists){return;}
		int uid = reader.ReadElementContentAsInt();
		SavableObject[] objects = FindObjectsOfType(typeof(SavableObject)) as SavableObject[];
		foreach(SavableObject o in objects){
			if(o.uid == uid){
				Hold(o.transform);
				break;
			}
		}
		return;
	}
}
