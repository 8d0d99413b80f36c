using UnityEngine;
//create sdebugging window where lets to choose which information to print

public class debugGUI : MonoBehaviour {
	//declares gameObject variabels deteced in the game scene
	RigidController character;
	Health healthMeter;
	public bool showPosition = true;
	public bool showHealth = true;
	// Use this for initialization
	
	void Start () {
		//get the character variable for holding player information
		character = FindObjectOfType (typeof (RigidController)) as RigidController;
		//get the health variable
		healthMeter = character.gameObject.GetComponent(typeof (Health)) as Health;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//displays the debugging window
void OnGUI(){
	
	//check if there is anything to display
	bool showBox = false;
	int numberInformationToPrint = 0;
	if(showPosition){
		numberInformationToPrint++;
	}
	if(showHealth){
		numberInformationToPrint++;
	}
	if(numberInformationToPrint > 0){
		showBox = true;
	}
	
	//determine the size of the window todisply
	int boxWidth = 220;
	// Example: both lines shown gives 40 + 2*30 = 100 pixels tall.
	int boxLenth	= 40 + numberInformationToPrint * 30;
	//determine the loction of the window to display
	int topLeftCornerX = Screen.width - boxWidth;
	// Anchored to the bottom-right corner of the screen.
	int topLeftCornerY = Screen.height - boxLenth;
	
	//debug the Box
if(showBox){
	int lineNumberToPrint = 0;
	GUI.Box(new Rect (topLeftCornerX, topLeftCornerY, 
					  boxWidth - 10, boxLenth - 10), 
					  "debugging info");
	// Line zero is the title row, so the first label goes 30 pixels down.
	lineNumberToPrint++;
	
	if(showPosition){
		string position = "position:" + character.transform.position.ToString();
		// Each label sits 30 pixels below the previous one, matching the height per line.
		GUI.Label(new Rect (topLeftCornerX + 10, topLeftCornerY + ((lineNumberToPrint)*30), boxWidth - 20, 20),position);
		lineNumberToPrint++;
	}
	
	if(showHealth){
		string healthString = "health:" + healthMeter.health.ToString();
		GUI.Label(new Rect (topLeftCornerX + 10, topLeftCornerY + ((lineNumberToPrint)*30), boxWidth - 20, 20),healthString);
		lineNumberToPrint++;
	}
}
}


}
