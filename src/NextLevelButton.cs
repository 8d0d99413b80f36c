/*
 * Draws a journal screen between levels: a full-screen background, a page over the middle half of
 * the screen with scrollable text or an image, and an "Onward" button. The button starts the
 * scene's FadeInOut fading out, and Update loads nextLevelName once the fade reports Solid. The
 * cursor is unlocked only while the fade reports Faded and no load is pending.
 */
using UnityEngine;


public class NextLevelButton : MonoBehaviour {
	public GUISkin skin;
	public Texture journalImage;
	public string nextLevelName = string.Empty;
	public bool loading_next = false;
	
	public Texture pageTexture;
	public Texture backgroundTexture;
	
	
	public string journalText = "journal text";
	public bool scrollPage = false;
	private Vector2 scrollPosition;
	
	FadeInOut fade;
	
	public Font journalFont;
	GUIStyle myStyle = new GUIStyle();
	public int fontSize = 18;
	
	void Start () {
		fade = FindObjectOfType(typeof(FadeInOut)) as FadeInOut;
	}
	
	void OnGUI () {
		GUI.depth = 2;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTexture);
		
		GUI.skin = skin;
		int w = 100;
		int h = 30;
		int offx = 30;
		
		// Hiding the button once pressed keeps a second click from restarting the fade.
		if(!loading_next && GUI.Button(new Rect(Screen.width-w-offx, Screen.height-h-offx, w, h), "Onward")){
			loading_next = true;
			fade.fade_out = true;
		}
		
		myStyle.font = journalFont;
		myStyle.fontSize = fontSize;
		myStyle.wordWrap = true;
		
		int padding = 15;
		
		// On 1280x720 the page is at 320,45 and 640x630, and this text area is at 335,60 and
		// 610x600.
		Rect paper = new Rect(Screen.width/4 + padding, Screen.height/16 + padding, Screen.width/2-2*padding, (Screen.height*7/8)-2*padding);
		
		Rect screenRect = new Rect(Screen.width/4, Screen.height/16, Screen.width/2, Screen.height*7/8);
		GUI.DrawTexture(screenRect, pageTexture);
		GUILayout.BeginArea(paper);
	
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(paper.width), GUILayout.Height(paper.height));
		if(journalImage == null){
			GUILayout.Label(journalText, myStyle);
		}
		else{
			GUILayout.Label(journalImage, myStyle);
		}
		

		GUILayout.EndScrollView();

		
		GUILayout.EndArea();
		
	}
	
	void Update () {
		if(loading_next && fade.Solid()){
			Application.LoadLevel(nextLevelName);
		}
		if(fade.Faded() && !loading_next){
			Screen.lockCursor = false;
		}
		else {
			Screen.lockCursor = true;
		}
	}
}
