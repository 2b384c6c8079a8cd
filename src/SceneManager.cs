/*
 * Coordinates scene changes. The static LoadScene hands the request to a SceneManager in the
 * scene, or loads at once if there is none. The instance waits until the target scene can be
 * loaded, showing its progress through LoadingStatusGUI. It then starts a SceneTransition
 * fade-out, and loads when that fade completes or when there is no transition component.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {
	
	public	float	faderSpeed = 1.0f;
	
	private	bool	isLoading;
	private	bool	fading;
	private	bool	destroyMusic;
	private string nextScene;
	
	public static void LoadScene(string scene) {
		LoadScene (scene, false);
	}
	
	public static void LoadScene(string scene, bool destroyMusic) {
		SceneManager manager = (SceneManager)FindObjectOfType(typeof(SceneManager));
		if (manager != null) {
			manager.LoadSceneInternal(scene, destroyMusic);
		} else {
			if (destroyMusic) {
				MenuMusic music = (MenuMusic)FindObjectOfType(typeof(MenuMusic));
				// Destroying the component removes MenuMusic itself, not its GameObject.
				Destroy(music);
			}
			LoadLevel(scene);
		}
	}
	
	void Start() {
	
	}
	
	void Update() {
		if (isLoading) {
			// After fading starts, the else branch also runs each frame and keeps re-setting the
			// scene-status fields.
			if (!fading && IsLevelReady(nextScene)) {
				FadeOut();
			} else {
				
				LoadingStatusGUI	gui = (LoadingStatusGUI)FindObjectOfType(typeof(LoadingStatusGUI));
				if (gui != null) {
					gui.statusScene = nextScene;
					gui.showSceneStatus = true;
				}
			}
			if (fading) {
				SceneTransition transition = (SceneTransition)GetComponent(typeof(SceneTransition));
				if (transition == null || transition.completed) {
					if (destroyMusic) {
						MenuMusic music = (MenuMusic)FindObjectOfType(typeof(MenuMusic));
						Destroy(music);
					}
					LoadLevel(nextScene);
				}
			}
		}
	}
	
	private void LoadSceneInternal(string scene, bool destroyMusic) {
		nextScene = scene;
		this.destroyMusic = destroyMusic;
		isLoading = true;
	}
	
	void FadeOut() {
		fading = true;
		SceneTransition transition = (SceneTransition)GetComponent(typeof(SceneTransition));
		if (transition) {
			transition.transitionType = TransitionType.FadeOut;
			transition.speed = faderSpeed;
			transition.Clear();
			transition.triggered = true;
		}
	}
	
	private	static void LoadLevel(string sceneName) {
		// If the scene is not yet loadable, nothing happens; Update retries through IsLevelReady.
		if (Application.CanStreamedLevelBeLoaded(sceneName)) {
			Application.LoadLevel(sceneName);
		}
	}
	
	public static bool IsLevelReady(string sceneName) {
		return Application.CanStreamedLevelBeLoaded(sceneName);
	}
}
