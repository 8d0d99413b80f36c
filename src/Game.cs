/*
 * Static helpers. Pause and Unpause are a mirrored pair that switch time, cursor lock, audio and
 * the Pickup and MouseLook components. GetComponentsRecursive gathers components through a
 * transform hierarchy.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game : MonoBehaviour {
	
	public static void Pause () {
		Time.timeScale = 0f;
		Screen.lockCursor = false;
		AudioListener.pause = true;
		AudioListener.volume = 0;
		
		// Disabling these stops their Update, so no picking up or looking happens while paused.
		Pickup p = FindObjectOfType(typeof(Pickup)) as Pickup;
		if(p){
			p.enabled = false;
		}		
		MouseLook[] m = FindObjectsOfType(typeof(MouseLook)) as MouseLook[];
		foreach(MouseLook ml in m){
			ml.enabled = false;
		}
	}
	
	public static void Unpause () {
		Time.timeScale = 1f;
		Screen.lockCursor = true;
		AudioListener.pause = false;
		AudioListener.volume = 1;
		
		Pickup p = FindObjectOfType(typeof(Pickup)) as Pickup;
		if(p){
			p.enabled = true;
		}		
		MouseLook[] m = FindObjectsOfType(typeof(MouseLook)) as MouseLook[];
		foreach(MouseLook ml in m){
			ml.enabled = true;
		}
	}
	
	public static List<T> GetComponentsRecursive<T>(Transform parent) where T : Component {
     List<T> components = new List<T>();
     
     foreach (T component in parent.GetComponents<T>())
         components.Add(component);
     
     // Depth-first: the parent's components come first, then each child's whole subtree in child
     // order.
     foreach (Transform child in parent) {
 
         List<T> childComponents = GetComponentsRecursive<T>(child);
         foreach (T childComponent in childComponents)
             components.Add(childComponent);
     }
     
     return components;
 }
}
