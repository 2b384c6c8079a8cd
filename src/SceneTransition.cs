/*
 * Draws a full-screen texture that fades. Once triggered, Update moves position from 0 to 1 at
 * speed per second and sets completed at 1. FadeIn draws alpha 1 − position and stops drawing once
 * complete. FadeOut draws alpha position and keeps the screen covered. Clear resets everything so
 * the transition can be triggered again.
 */
using UnityEngine;

public class SceneTransition : MonoBehaviour {
	public 	Texture2D		transitionTexture;
	public	TransitionType	transitionType;
	public	bool			triggered;
	public	bool			runWhenPaused;
	public	float			speed = 1.0f;
	
	internal bool			completed;
	internal float			position;
	private	float			triggerTime;
	
	void OnGUI() {
		if (	triggered) {
			switch (transitionType) {
				case TransitionType.FadeIn:
					if (!completed) {
						GUI.depth = -2;
						GUI.color = new Color(1,1,1,1-position);
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), transitionTexture);
					}
					break;
				case TransitionType.FadeOut:
						GUI.depth = -2;
						GUI.color = new Color(1,1,1,position);
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), transitionTexture);
					break;
			}
		}
	}
	
	void Update() {
		if (	triggered && !completed) {
			if (triggerTime == 0) {
				triggerTime = Time.realtimeSinceStartup;
			}
			if (Time.timeScale > 0) {
				position += speed*Time.deltaTime;
			} else if (runWhenPaused && triggerTime > 0) {
				// While paused, progress follows real time since the trigger: at speed 0.5, 1.2 s
				// after triggering gives 0.6.
				position = speed*(Time.realtimeSinceStartup - triggerTime);
			}
			if (position >= 1) {
				position = 1;
				completed = true;
			}
		}
	}
	
	public void	Clear() {
		position = 0;
		triggered = false;
		completed = false;
		triggerTime = 0;
	}
}
