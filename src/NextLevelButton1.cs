/*
 * Same journal screen as NextLevelButton, but with a wider page covering three quarters of the
 * screen from an eighth in. An image is scaled to the page width at its own proportions. Onward
 * starts the FadeInOut fade-out, and Update loads nextLevelName when the fade is Solid. The cursor
 * stays locked except while Faded with no load pending.
 */
using UnityEngine;


public class NextLevelButton1 : MonoBehaviour {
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
		// A GUI.depth of 2 draws this behind any GUI with a lower depth.
		GUI.depth = 2;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTexture);
		
		GUI.skin = skin;
		int w = 100;
		int h = 30;
		int offx = 30;
		
		// Once loading_next is set the button disappears, so the fade starts only once.
		if(!loading_next && GUI.Button(new Rect(Screen.width-w-offx, Screen.height-h-offx, w, h), "Onward")){
			loading_next = true;
			fade.fade_out = true;
		}
		
		myStyle.font = journalFont;
		myStyle.fontSize = fontSize;
		myStyle.wordWrap = true;
		
		int padding = 15;
		
		// On 1280x720 the page is at 160,45 and 960x630, and the text area inside it is at 175,60
		// and 930x600.
		Rect paper = new Rect(Screen.width/8 + padding, Screen.height/16 + padding, Screen.width*3/4-2*padding, (Screen.height*7/8)-2*padding);
		
		Rect screenRect = new Rect(Screen.width/8, Screen.height/16, Screen.width*3/4, Screen.height*7/8);
		GUI.DrawTexture(screenRect, pageTexture);
		GUILayout.BeginArea(paper);
	
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(paper.width), GUILayout.Height(paper.height));
		if(journalImage == null){
			GUILayout.Label(journalText, myStyle);
		}
		else{
			// Keeps the image's proportions, e.g. 800x400 at width 708 (the page's 738 less 30) gives height 354.
			float aspect = (float)journalImage.width / (float)journalImage.height;
			GUILayout.Label(journalImage, myStyle, GUILayout.Width(paper.width-30), GUILayout.Height((paper.width-30) / aspect));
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
