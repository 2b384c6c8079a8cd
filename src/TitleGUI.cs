/*
 * Draws the title screen each frame with immediate-mode GUI, scaling a fixed virtual layout to the
 * screen size, and loads another scene when either of its two buttons is clicked.
 */
using UnityEngine;

public class TitleGUI : MonoBehaviour {

	public GUISkin skin; 
	
	public float splashTime = 0;
	public Texture2D backdrop;
	
	private bool activating = false;
	private bool activated = false;
	
	private string errorMsg;
	private bool switchModes = false;
	
	void OnGUI () {
		// Layout assumes a virtual height of 1000 units; at 1080 pixels high the ratio is 1.08.
		float ratio = Screen.height / 1000.0f;
		// Moving the origin to screen centre makes rectangle coordinates run from -500 to 500
		// vertically.
		GUI.matrix = Matrix4x4.TRS (new Vector3 (Screen.width/2f, Screen.height/2f, 0), 
			Quaternion.identity, new Vector3 (ratio, ratio, 1));
		
		if (skin) {
			GUI.skin = skin;
		}
		else {
			Debug.Log ("GUI skin object missing.");
		}
		
		GUIStyle backdropStyle = new GUIStyle();
		backdropStyle.normal.background	= backdrop;
		
		// The 1777.8 by 1000 rectangle is a 16:9 area centred on the origin.
		GUI.Label (new Rect (-888.9f, -500.0f, 1777.8f,1000.0f),string.Empty,backdropStyle);
		
		GUI.Label (new Rect (-500.0f, -250.0f, 1000.0f, 120), "Dehoarder", "Title");

		if (GUI.Button (new Rect (-200.0f, 70.0f, 400.0f, 200.0f), "Play")) {
			SceneManager.LoadScene("Instruction");
		}

		if (GUI.Button (new Rect (475.0f, 240.0f, 300.0f, 60.0f), "More Info"))
		{
			SceneManager.LoadScene("PSA");
		}

		GUI.Label (new Rect (-785.0f, 360.0f, 770.0f, 200.0f), string.Empty, "textArea");
		GUI.Label (new Rect (-775.0f, 370.0f, 750.0f, 60.0f), "(C) 2013 Northwind Games Inc", "ScoreLabel");
		GUI.Label (new Rect (-775.0f, 430.0f, 750.0f, 60.0f), "All Rights Reserved", "ScoreLabel");
		
		GUI.Label (new Rect (465.0f, 360.0f, 320.0f, 140.0f), string.Empty, "textArea");
		GUI.Label (new Rect (475.0f, 370.0f, 300.0f, 60.0f), "Version 1.1.0.4", "RightLabel");
		GUI.Label (new Rect (475.0f, 430.0f, 300.0f, 60.0f), "May 11, 2013", "RightLabel");
	}
	
}
