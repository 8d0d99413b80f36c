using UnityEngine;
using System;

/* A simple class to display a title gui item
 * NOTE:  implemented as a gui object, because a 3D world space object is nearly impossible to get right
 * */
public class Title : MonoBehaviour {
	public Font textFont;
	public String text = "Red Chasm";
	public int textSize = 20;
	public float topMargin = 50;
    public float textWidth = 100;
    public float textHeight = 100;
    public Color textColor = Color.black;

    private GUIStyle myStyle = new GUIStyle();

    /// <summary>
    /// Font settings are fixed at Start; only the color is refreshed each frame.
    /// </summary>
    void Start () {
        myStyle.font = textFont;
        myStyle.fontSize = textSize;
        myStyle.wordWrap = true;
	}
	
    void OnGUI () {
        myStyle.normal.textColor = textColor;
        // Centred horizontally: the left edge sits at half the screen width minus half the text
        // width.
        GUI.Label(new Rect(Screen.width/2-textWidth/2, topMargin, textWidth, textHeight), text, myStyle);
	}
}
