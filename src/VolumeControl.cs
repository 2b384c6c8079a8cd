/*
 * Persists across scene loads and controls global audio volume. M toggles mute, while [ and ] step
 * volume by 0.1 within 0 to 1. Each change writes AudioListener.volume and shows a five-second
 * overlay with the level and a bar.
 */
using UnityEngine;

public class VolumeControl : MonoBehaviour
{
	public	bool			muted;

	public	Texture2D		barTexture;
	public 	GUISkin			skin;
	
	private	float			showVolumeTimer;

	public	float			volume = 1;
	
	void Start() {
		volume = AudioListener.volume;
		DontDestroyOnLoad(this);
	}
	
	void Update() {
		showVolumeTimer -= Time.deltaTime;
		
		// Change volume
		if (Input.GetKeyDown(KeyCode.M)) {
			muted = !muted;
			SetVolume();
		}

		if (Input.GetKeyDown(KeyCode.LeftBracket)) {
			volume -= 0.1f;
			if (volume < 0) volume = 0;
			SetVolume();
		}
		if (Input.GetKeyDown(KeyCode.RightBracket)) {
			volume += 0.1f;
			if (volume > 1) volume = 1;
			SetVolume();
		}	
	}
	
	void OnGUI() {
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
		
		if (showVolumeTimer > 0) {
			// A volume of 0.7 is shown as "7", and its bar is 290 × 0.7 = 203 units long.
			float	volText = volume * 10;
			GUI.Label(new Rect (-160, 400, 320, 80), string.Empty, "textArea");
			
			if (muted) {
				GUI.Label(new Rect(-145, 415, 290, 40), "-Muted-", "CenterLabel");
			} else {
				GUI.Label(new Rect(-145, 415, 290, 40), "Volume", "ScoreLabel");
				GUI.Label(new Rect (-145, 415, 290, 40), volText.ToString("#,##0"), "RightLabel");
			}
			if (barTexture != null) {
				float barLength = 290*volume;
				GUI.DrawTexture(new Rect(-145, 460, barLength, 10), barTexture);
			}
		}
	}

	void SetVolume() {
		if (muted) {
			// Muting keeps the stored volume, so unmuting restores it; the bar still shows that
			// stored level while muted.
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = volume;
		}
		showVolumeTimer = 5;
	}
}
