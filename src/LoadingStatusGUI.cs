/*
 * Draws loading-progress overlays with Unity's immediate-mode GUI, and only once some streamed
 * bytes have arrived. The first is a lower-left bar for progress on the highest-index level. The
 * second is a centred bar for the scene named in statusScene. Each shows only while its progress
 * is under 100 percent. SceneManager sets statusScene and showSceneStatus while it waits for a
 * scene to become loadable.
 */
using UnityEngine;

public class LoadingStatusGUI : MonoBehaviour
{   
	private	const			float 		_totalBytes = 20661774f;
	
	public	Texture2D		barTexture;
	public 	GUISkin			skin;
	
	public 	bool			showOverallStatus = true;
	public	bool			showSceneStatus;
	
	public	string			statusScene;
	
	void OnGUI () {
		
		// Coordinates are a virtual space 1000 units high with the origin at screen centre; on a
		// 1080-pixel-high screen scale is 1.08, so y = 400 lands 432 pixels below centre.
		float	scale = Screen.height / 1000f;
		GUI.matrix = Matrix4x4.TRS(new Vector3(Screen.width / 2, Screen.height / 2, 0),
								   Quaternion.identity,
								   new Vector3(scale, scale, 1));
		
		if (skin) {
			GUI.skin = skin;
		} else {
			Debug.Log("GUI skin object missing.");
		}
		
		GUI.depth = -10;
		
		int loadedBytes = Application.streamedBytes;
		
		if (loadedBytes > 0) {
			if (showOverallStatus) {
				// GetStreamProgressForLevel returns 0 to 1, scaled here to a percentage.
				float loadPercent = Application.GetStreamProgressForLevel(Application.levelCount - 1) * 100f;
				if (loadPercent < 100) {
					// The dots cycle through 1 to 3 once per second: at 4.7 s, 4.7 % 3 = 1.7, cast
					// to 1, plus 1 gives "Loading..".
					string	loadDots = "Loading" + "".PadRight((int)(Time.timeSinceLevelLoad % 3) + 1, '.');
					GUI.Label(new Rect (-865, 400, 320, 80), string.Empty, "textArea");
					GUI.Label(new Rect(-850, 415, 290, 40), loadDots, "ScoreLabel");
					GUI.Label(new Rect (-850, 415, 290, 40), loadPercent.ToString("#,##0") + "%", "RightLabel");
					
					if (barTexture != null) {
						// The bar spans the 290-unit label width, so 45 percent draws 130.5 units.
						float barLength = 290 * loadPercent / 100;
						GUI.DrawTexture(new Rect(-850, 460, barLength, 10), barTexture);
					}
				}
			}
			if (showSceneStatus) {
				float sceneLoadPercent = Application.GetStreamProgressForLevel(statusScene) * 100f;
				if (sceneLoadPercent < 100) {
					GUI.Label(new Rect (-300, -80, 600, 160), string.Empty, "textArea");
					GUI.Label(new Rect (-300, -80, 600, 160), string.Empty, "textArea");
					GUI.Label(new Rect (-200, -80, 400, 80), "Loading...", "CenterLabel");
					GUI.Label(new Rect (-300, 10, 600, 40), sceneLoadPercent.ToString("#,##0") + "%", "CenterLabel");
					if (barTexture != null) {
						float barLength = 570 * sceneLoadPercent / 100;
						GUI.DrawTexture(new Rect(-285, 55, barLength, 10), barTexture);
					}
				}
			}
		}
	}
}
