using UnityEngine;

/// <summary>
/// The menu's music. It plays on across scene loads until a scene is loaded with destroyMusic.
/// </summary>
public class MenuMusic : MonoBehaviour
{
	void Start() {
		DontDestroyOnLoad(this);
	}
}
