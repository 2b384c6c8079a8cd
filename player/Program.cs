using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine player's part: gives the stand-in engine the build's five levels, builds each
/// level's objects with their inspector values, and runs frames of 1/30 s on commands read from
/// standard input, one a line. Art and sound are blank placeholders.
/// </summary>
public static class Program
{
	const	float	frameTime = 1 / 30f;

	/// <summary>
	/// Sizes are in bytes and add up to 20,661,774; streaming for a level counts the sizes up to
	/// it, so Boot("Menu") starts with 4,661,774 streamed.
	/// </summary>
	static	readonly	(string name, int size, Action build)[]	levels = {
		("Splash", 661774, Splash), ("Menu", 4000000, Menu), ("Instruction", 2000000, LoadingOnly),
		("PSA", 2000000, LoadingOnly), ("Playfield", 12000000, Playfield) };
	static	readonly	string[]	buttons = { "Fire1", "Fire2" };
	static	readonly	string[]	axes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };
	static	readonly	GUISkin		skin = new GUISkin { name = "skin" };

	public static void Main() {
		Boot("Splash");
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			string error = Run(line);
			if (error != null) Console.WriteLine(error);
			else Print();
		}
	}

	/// <summary>
	/// Starts the engine with the bytes up to the first level streamed and the rest to come in
	/// 20 seconds, and loads that level.
	/// </summary>
	public static void Boot(string first) {
		Engine.Reset();
		Application.levels.AddRange(levels);
		int firstIndex = Array.FindIndex(levels, level => level.name == first);
		Application.streamedBytes = levels.Take(firstIndex + 1).Sum(level => level.size);
		Engine.streamRate = 1000000;
		Engine.Load(first);
	}

	/// <summary>
	/// Carries out one command and its frames; returns what is wrong with it, or null.
	/// </summary>
	public static string Run(string line) {
		// Repeated spaces are dropped, so a blank line leaves command null and falls through to
		// the error.
		string[]	words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string		command = words.FirstOrDefault();
		// Everything after the command is joined by single spaces, so "click More Info" clicks
		// "More Info".
		string		name = string.Join(" ", words.Skip(1));
		float		value = 0;
		int			frames = 1;
		if (command == "wait" && words.Length == 2 && float.TryParse(words[1], CultureInfo.InvariantCulture, out value) && value >= 0) {
			// The frame count is the wait in 1/30 s steps, rounded, but at least one: wait 0.5
			// runs 15 frames, while wait 0 and wait 0.01 (0.3 rounds to 0) each run one. Negative
			// and NaN values fail value >= 0 and give the error.
			frames = Math.Max(1, (int)Math.Round(value / frameTime));
		} else if (command == "key" && Enum.GetNames<KeyCode>().Contains(name) || command == "button" && buttons.Contains(name)) {
			Input.pressed.Add(name);
		} else if (command == "axis" && words.Length > 2 && axes.Contains(name = string.Join(" ", words[1..^1]))
				   && float.TryParse(words[^1], CultureInfo.InvariantCulture, out value)) {
			Input.axes[name] = value;
		} else if (command == "click" && name != "") {
			GUI.clicked = name;
		} else if (command == "load" && words.Length > 1 && levels.Any(level => level.name == words[1])
				   && (words.Length == 2 || words.Length == 3 && words[2] == "music")) {
			// A third word, which must be "music", passes true as the second argument; any other
			// extra word is an error.
			SceneManager.LoadScene(words[1], words.Length == 3);
		} else {
			return "unknown command or bad value: " + line;
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame(frameTime);
			AudioSource.played.ForEach(sound => Console.WriteLine("sound: " + sound));
			AudioSource.played.Clear();
		}
		return null;
	}

	/// <summary>
	/// What the screen would show after the last frame.
	/// </summary>
	static void Print() {
		Console.WriteLine("level: " + Application.loadedLevelName);
		Camera camera = Camera.main;
		if (camera) {
			Vector3 at = camera.transform.position;
			// The rotated forward vector is the view direction: heading is measured from +z toward
			// +x and pitch from level, so a look of (1, 0, 0) prints heading 90 pitch 0.
			Vector3 look = camera.transform.localRotation * Vector3.forward;
			Console.WriteLine(FormattableString.Invariant($"camera: ({at.x:0.00}, {at.y:0.00}, {at.z:0.00}) heading {MathF.Atan2(look.x, look.z) * 180 / MathF.PI:0} pitch {MathF.Asin(look.y) * 180 / MathF.PI:0}"));
		}
		// Objects that share a label collapse to one entry with a count, as in "Magazine x2". The
		// transform is not kept among components, so an object with nothing added is labelled
		// empty.
		Console.WriteLine("objects: " + string.Join(", ", GameObject.scene.GroupBy(loaded => loaded.GetComponent<Component>() ? loaded.name : loaded.name + " (empty)")
				.Select(group => group.Count() > 1 ? group.Key + " x" + group.Count() : group.Key)));
		Console.WriteLine("screen: " + string.Join(" | ", GUI.drawn.Where(drawn => drawn.what != "").Select(drawn => drawn.what)));
	}

	static Texture2D Art(string name) {
		return new Texture2D { name = name };
	}

	static AudioClip Sound(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// The level's SceneManager, with the SceneTransition that it fades out with.
	/// </summary>
	static SceneTransition Manager() {
		GameObject manager = new GameObject("SceneManager");
		manager.AddComponent<SceneManager>();
		SceneTransition transition = manager.AddComponent<SceneTransition>();
		transition.transitionTexture = Art("fade");
		return transition;
	}

	static void LoadingOnly() {
		LoadingStatusGUI status = new GameObject("LoadingStatus").AddComponent<LoadingStatusGUI>();
		status.skin = skin;
		status.barTexture = Art("bar");
	}

	static void Splash() {
		SceneTransition transition = Manager();
		transition.transitionType = TransitionType.FadeIn;
		transition.triggered = true;
		SplashGUI splash = transition.gameObject.AddComponent<SplashGUI>();
		splash.skin = skin;
		splash.splashTime = 3;
		splash.logo = Art("logo");
		VolumeControl volume = new GameObject("VolumeControl").AddComponent<VolumeControl>();
		volume.skin = skin;
		volume.barTexture = Art("volumebar");
		LoadingOnly();
	}

	static void Menu() {
		Manager();
		TitleGUI title = new GameObject("Title").AddComponent<TitleGUI>();
		title.skin = skin;
		title.backdrop = Art("backdrop");
		new GameObject("MenuMusic").AddComponent<MenuMusic>();
		LoadingOnly();
	}

	static void Playfield() {
		Manager();
		GameObject player = new GameObject("Player");
		// The player carries the level's only Camera, so Camera.main finds it and Print reports
		// its position and view.
		player.transform.position = new Vector3(0, 1, 0);
		player.AddComponent<Camera>();
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.walkSpeed = 2;
		controller.turnSpeed = 90;
		controller.willingness = 20;
		// Both magazines (500) and the goal's bonus (250) pass it; the magazines alone don't.
		controller.winScore = 600;
		controller.skin = skin;
		controller.trashSound = Sound("trash");
		controller.errorSound = Sound("error");
		controller.moneySound = Sound("money");
		controller.bonusSound = Sound("bonus");
		controller.reticleIcon = Art("reticle");
		controller.ejunkLogo = Art("ejunk");
		controller.trashcanIcon = Art("trashcan");
		controller.willpowerIcon = Art("willpower");
		controller.goalJunkType = "Magazine";
		controller.goalCountRemaining = 2;
		controller.goalTimeRemaining = 60;
		// The four items sit 1.5 units from the player's start, one in each direction. The first
		// magazine is straight ahead along +z, the heading-0 view.
		AddJunk("Magazine", new Vector3(0, 1, 1.5f), 2, 1, "Last year's news.");
		AddJunk("Magazine", new Vector3(-1.5f, 1, 0), 3, 0, "I meant to read the article on page 40.");
		AddJunk("Lamp", new Vector3(1.5f, 1, 0), 6, 15, "It flickers, but it still works.");
		AddJunk("Trophy", new Vector3(0, 1, -1.5f), 10, 5, "Third place, regional spelling bee.");
		RoachSpawner spawner = new GameObject("RoachSpawner").AddComponent<RoachSpawner>();
		spawner.transform.position = new Vector3(-3.5f, 0, -4);
		spawner.spawnSize = new Vector3(7, 0, 8);
		// The prefab is made with inScene false, so it is not in GameObject.scene, gets no frames
		// and is not found by FindObjectOfType.
		spawner.roachPrefab = new GameObject("Cockroach", false).AddComponent<Cockroach>();
	}

	static void AddJunk(string junkType, Vector3 position, int sentiment, int money, string flavorText) {
		GameObject item = new GameObject(junkType);
		item.transform.position = position;
		// Physics.Raycast finds only SphereColliders, so this collider is what lets a ray pick the
		// item.
		item.AddComponent<SphereCollider>().radius = 0.3f;
		Junk junk = item.AddComponent<Junk>();
		junk.junkType = junkType;
		junk.icon = Art(junkType.ToLower());
		junk.sentiment = sentiment;
		junk.money = money;
		junk.flavorText = flavorText;
	}
}
