/*
 * When the FPS object enters the trigger, pauses the game and shows a completion message with a
 * button that unpauses and loads chasm_1.
 */
using UnityEngine;

public class SimpleEndGame : MonoBehaviour {

	private bool ended = false;

	void OnTriggerEnter(Collider c){
		if (c.name != "FPS") return;
		Game.Pause ();
		ended = true;
	}

	void OnGUI(){
		if (!ended)
			return;

		GUI.Label(new Rect (Screen.width/4, Screen.height/4, 
			Screen.width/2, Screen.height/4), 
		          "You have completed the game!");
		  
		if (GUI.Button(new Rect(Screen.width/2 - 60, Screen.height/2, 120, 30), "Play again?")){
			Game.Unpause();
			Application.LoadLevel("chasm_1");
		}
	}
}
