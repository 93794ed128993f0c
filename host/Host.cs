// The host example: it plays the engine's part. It builds the scenes in code as the engine would load
// them, runs frames at a fixed step and takes the player's input as typed commands, one a line.
using System;
using System.Linq;
using UnityEngine;
using com.niobiumstudios.dailyrewards;

public static class Host {
	/// <summary>
	/// Shows the booted state, then runs one command per typed line and shows the state again,
	/// until input ends and ReadLine returns null.
	/// </summary>
	public static void Main() {
		Boot();
		Show();
		for (string line; (line = Console.ReadLine()) != null; ) {
			Run(line);
			Show();
		}
	}

	public static void Boot() {
		// The order gives each scene's index, which Application.LoadLevel(int) and loadedLevel
		// use.
		Engine.scenes = new[] { "Splash", "MainScene", "Game", "Training" };
		// Must be set before Engine.Boot, because loading a scene calls this callback to create
		// its objects.
		Engine.build = Build;
		Engine.Boot("Splash");
		// Five frames at 0.02 s, so the Splash behaviours get Start and some Updates before the
		// first Show.
		Wait(0.1f);
	}

	public static void Run(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Holds the words after the command, each parsed as a number, and anything unreadable
		// becomes 0; a drag therefore needs six words in all.
		var n = words.Skip(1).Select(w => float.TryParse(w, out float f) ? f : 0).ToArray();
		switch (words.FirstOrDefault()) {
			case "click" when words.Length == 2: Message(words[1], "OnClick"); break;
			case "hit" when words.Length == 2: Message(words[1], "OnCollisionEnter"); break;
			case "drag" when n.Length == 5: Drag(new Vector3(n[0], n[1], 0), new Vector3(n[2], n[3], 0), n[4]); break;
			case "wait" when n.Length == 1: Wait(n[0]); break;
			default: Console.WriteLine("commands: click NAME, drag X1 Y1 X2 Y2 SECONDS, hit NAME, wait SECONDS"); break;
		}
	}

	static void Message(string name, string message) {
		var go = GameObject.Find(name);
		// Find only returns active objects still in Engine.live, so hidden objects and prefabs are
		// reported as missing too.
		if (go == null) Console.WriteLine("nothing named " + name);
		else Engine.Send(go, message);
		// Lets five frames pass, so Updates and any scene load the message started have happened
		// before Show.
		Wait(0.1f);
	}

	// Presses at the first point, moves to the second while held, and releases there.
	static void Drag(Vector3 from, Vector3 to, float seconds) {
		// At least one frame. For example, 0.2 s gives 10 frames with the pointer at 0%, 10%, ...
		// 90% of the way; the first frame is held while the previous was not, so it counts as the
		// button going down.
		int frames = Math.Max(1, Frames(seconds));
		Input.held = true;
		for (int i = 0; i < frames; i++) {
			Input.mousePosition = Vector3.Lerp(from, to, (float)i / frames);
			Engine.Frame();
		}
		// One more frame at the end point with the button released, which gives GetMouseButtonUp
		// at the final position.
		Input.mousePosition = to;
		Input.held = false;
		Engine.Frame();
	}

	static void Wait(float seconds) {
		// A zero or negative count runs no frame.
		for (int i = Frames(seconds); i > 0; i--) Engine.Frame();
	}

	/// <summary>
	/// Rounds to the nearest frame, for example 1.1 s / 0.02 gives 55 frames.
	/// </summary>
	static int Frames(float seconds) { return (int)Math.Round(seconds / Time.deltaTime); }

	static void Show() {
		// The Splash scene has no camera, so Camera.main can be null there.
		Console.WriteLine("[" + Application.loadedLevelName + "] tickets: " + PlayerPrefs.GetInt("ticket") + ", quality: " + QualitySettings.GetQualityLevel() + ", camera: " + Camera.main?.transform.position);
		// Widgets are printed with their state through ToString, and all other active objects by
		// name only.
		var seen = Engine.live.Where(o => o.activeInHierarchy).ToList();
		foreach (var go in seen.Where(o => o.GetComponent<UIWidget>() != null)) Console.WriteLine("  " + go.name + ": " + go.GetComponent<UIWidget>());
		Console.WriteLine("  objects: " + string.Join(", ", seen.Where(o => o.GetComponent<UIWidget>() == null).Select(o => o.name)));
	}

	static void Build(string scene) {
		if (scene == "Splash") {
			var singleton = new GameObject("SingletonControl");
			singleton.AddComponent<AudioSource>();
			singleton.AddComponent<SingletonControl>();
			return;
		}
		var cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		if (scene == "MainScene") {
			Wire(new GameObject("MainMenu").AddComponent<MainMenuControl>());
			foreach (var name in new[] { "btnStartGame", "btnWatchAd", "btnClaimTicket", "btnTraining", "btnGraphic" })
				new GameObject(name).AddComponent<MainMenuButtonControl>();
			new GameObject("dailyRewards").AddComponent<TimedRewardsInterface>();
			return;
		}
		// Game and Training share everything from here to the next return; only Game goes on to
		// get a LevelManager.
		var game = Wire(new GameObject("GameManager").AddComponent<GameManager>());
		game.wind = new GameObject("wind");
		game.windDirection = Child(new GameObject("windDirection"), game.wind);
		game.windDirection.AddComponent<UITexture>();
		// windPower was created by Wire on the line above. Parenting it under wind means hiding
		// wind also hides the power bar.
		Child(game.windPower.gameObject, game.wind);
		game.wind.SetActive(false);
		game.kickSounds = new[] { new AudioClip { name = "kick1" }, new AudioClip { name = "kick2" } };
		game.ballInitial = new GameObject("ball");
		game.ballInitial.AddComponent<Rigidbody>();
		game.ballInitial.AddComponent<ConstantForce>().enabled = false;
		game.ballInitial.SetActive(false);
		game.crateBallTimer = 1;
		// The line is only a template to clone, so it is taken out of the live scene.
		game.lineInitial = Prefab(new GameObject("line"));
		// Only btnPlayAgain is wired, so its widget fields get objects; both buttons hang under
		// the menu and show only when it is active.
		Wire(Child(new GameObject("btnPlayAgain"), game.menu.gameObject).AddComponent<GameButtonControl>());
		Child(new GameObject("btnMainMenu"), game.menu.gameObject).AddComponent<GameButtonControl>();
		if (scene != "Game") return;
		var levels = Wire(new GameObject("LevelManager").AddComponent<LevelManager>());
		levels.ballAnim = Prefab(new GameObject("ballAnim"));
		levels.ballAnim.AddComponent<DestroyGameObjectTimer>();
		levels.mainCam = cam;
		// Fifteen levels, and only target0 starts active. Each camPos sits 5 units further along
		// z. Required hits rise every five levels: 1 + i / 5 gives 1 for levels 0 to 4, 2 for 5 to
		// 9 and 3 for 10 to 14.
		levels.targets = new GameObject[15];
		levels.camPos = new GameObject[15];
		levels.reqTargetHits = new int[15];
		for (int i = 0; i < 15; i++) {
			levels.targets[i] = new GameObject("target" + i);
			levels.targets[i].AddComponent<TargetControl>();
			levels.targets[i].SetActive(i == 0);
			levels.camPos[i] = new GameObject("camPos" + i);
			levels.camPos[i].transform.position = new Vector3(0, 0, 5 * i);
			levels.camPos[i].SetActive(false);
			levels.reqTargetHits[i] = 1 + i / 5;
		}
		levels.goalSound = new AudioClip { name = "goal" };
	}

	// Each public widget field gets an object of its own, named after the field.
	static T Wire<T>(T owner) where T : Component {
		// GetFields returns only public fields. Each new object is a root named after its field,
		// so Find("lblTicketCount") reaches the label a field holds.
		foreach (var field in typeof(T).GetFields().Where(f => f.FieldType.IsSubclassOf(typeof(Component))))
			field.SetValue(owner, new GameObject(field.Name).AddComponent(field.FieldType));
		return owner;
	}

	static GameObject Child(GameObject go, GameObject parent) {
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Prefab(GameObject go) {
		// Out of live, the object gets no frames, cannot be found and is not cleared by scene
		// loads, but it can still be cloned.
		Engine.live.Remove(go);
		return go;
	}
}
