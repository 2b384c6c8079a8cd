// Stand-in for the Unity engine, not the engine: the player loop, time, the build's levels, input and the log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's player loop, driven by the host one frame at a time.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Bytes of the build streamed per real second.
		/// </summary>
		public	static	float	streamRate;

		public static void Reset() {
			GameObject.scene.Clear();
			Application.levels.Clear();
			Application.streamedBytes = 0;
			Application.nextLevel = null;
			Time.timeScale = 1;
			Time.deltaTime = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0;
			Input.axes.Clear();
			Input.pressed.Clear();
			GUI.clicked = null;
			AudioListener.volume = 1;
			AudioSource.played.Clear();
		}

		public static void Frame(float seconds) {
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Application.streamedBytes = (int)Math.Min(Application.streamedBytes + streamRate * seconds,
													  Application.levels.Sum(level => level.size));
			GUI.drawn.Clear();
			List<MonoBehaviour> behaviours = Object.Loaded().OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started)) {
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (string method in new[] { "FixedUpdate", "Update", "OnGUI" }) {
				foreach (MonoBehaviour behaviour in behaviours) {
					// GUI colour holds for one OnGUI call only.
					if (method == "OnGUI") GUI.color = new Color(1, 1, 1, 1);
					if (!behaviour.destroyed) Call(behaviour, method);
				}
			}
			Input.pressed.Clear();
			GUI.clicked = null;
			if (Application.nextLevel != null) Load(Application.nextLevel);
		}

		/// <summary>
		/// Loads a level at once: every object not kept by DontDestroyOnLoad goes and the level's
		/// builder creates its objects.
		/// </summary>
		public static void Load(string level) {
			GameObject.scene.Where(gameObject => !gameObject.kept).ToList().ForEach(Object.Destroy);
			Application.nextLevel = null;
			Application.loadedLevelName = level;
			Time.timeSinceLevelLoad = 0;
			Application.levels.First(each => each.name == level).build();
		}

		static void Call(MonoBehaviour behaviour, string method) {
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					 ?.Invoke(behaviour, null);
		}
	}

	public static class Time
	{
		public	static	float	deltaTime;
		public	static	float	timeScale = 1;
		public	static	float	realtimeSinceStartup;
		public	static	float	timeSinceLevelLoad;
	}

	public static class Application
	{
		/// <summary>
		/// The build's levels in order, each with its size in bytes and a builder that creates its
		/// objects. The host gives them.
		/// </summary>
		public		static	List<(string name, int size, Action build)>	levels = new List<(string, int, Action)>();
		public		static	int		streamedBytes;
		public		static	string	loadedLevelName;
		internal	static	string	nextLevel;

		public static int levelCount { get { return levels.Count; } }

		/// <summary>
		/// The levels stream in build order and a level needs those before it, so the last level's
		/// progress is the whole build's.
		/// </summary>
		public static float GetStreamProgressForLevel(int levelIndex) {
			return Mathf.Clamp(streamedBytes / (float)levels.Take(levelIndex + 1).Sum(level => level.size), 0, 1);
		}

		public static float GetStreamProgressForLevel(string levelName) {
			int index = levels.FindIndex(level => level.name == levelName);
			return index < 0 ? 0 : GetStreamProgressForLevel(index);
		}

		public static bool CanStreamedLevelBeLoaded(string levelName) {
			return GetStreamProgressForLevel(levelName) == 1;
		}

		/// <summary>
		/// Carried out at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) {
			nextLevel = name;
		}
	}

	public enum KeyCode { M, LeftBracket, RightBracket }

	public static class Input
	{
		/// <summary>
		/// The host holds the axes, and presses buttons and keys (by name) for the next frame.
		/// </summary>
		public	static	Dictionary<string, float>	axes = new Dictionary<string, float>();
		public	static	HashSet<string>				pressed = new HashSet<string>();
		public	static	Vector3						mousePosition;

		public static float GetAxis(string axisName) {
			return axes.GetValueOrDefault(axisName);
		}

		public static bool GetButtonDown(string buttonName) {
			return pressed.Contains(buttonName);
		}

		public static bool GetKeyDown(KeyCode key) {
			return pressed.Contains(key.ToString());
		}
	}

	public static class Debug
	{
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
