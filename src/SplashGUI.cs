/*
 * Splash screen that shows a logo with "Presents" beneath it for splashTime seconds, then asks
 * SceneManager to load "Menu". While it waits, a completed SceneTransition on the same object is
 * cleared, leaving it untriggered.
 */
using UnityEngine;

public class SplashGUI : MonoBehaviour
{
	public	GUISkin	skin;
	
	public	Texture2D	logo;
	
	public	float	splashTime;
	private	float	splashTimer;

	public	Texture2D	backdrop;
	
	private	bool	activating;
	private	bool	activated;
	private	string	errorMsg;
	private bool	switchModes;
	
	void Start() {
		splashTimer = splashTime;
	}
	
	void Update() {
		SceneTransition transition = (SceneTransition)GetComponent(typeof(SceneTransition));
		
		splashTimer -= Time.deltaTime;
		
		if (splashTimer < 0) {
			// Once the timer is negative, this call repeats every frame until the scene actually
			// changes.
			SceneManager.LoadScene("Menu");
		} else if (transition.completed) {
			transition.Clear();
		}
	}
	
	void OnGUI () {
		float	scale = Screen.height / 1000f;
		GUI.matrix = Matrix4x4.TRS(new Vector3(Screen.width / 2, Screen.height / 2, 0),
								   Quaternion.identity,
								   new Vector3(scale, scale, 1));
		
		if (skin) {
			GUI.skin = skin;
		} else {
			Debug.Log("GUI skin object missing.");
		}
		
		GUI.DrawTexture(new Rect(-300, -340, 600, 600), logo);
		
		GUI.Label(new Rect (-300, 260, 600, 80), "Presents", "CenterLabel");
	}
}
