// The host's part that the engine and a phone would play (the engine is the stand-in in stubs/):
// builds the scenes the scripts load, plays an Android phone of 1080x1920, turns each typed command
// into input, a button click or a physics contact, runs the frames and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Each scene build reassigns the fields its scene has. A field the new scene does not set
	/// keeps the previous scene's object, and the engine no longer sends that object messages.
	/// </summary>
	public static gamestart starter;
	public static Credits credits;
	public static FrogMove menuFrog;
	public static Movement frog;
	public static CamMove cam;
	public static CharacterTracker leaves;
	public static Crocmove croc;
	public static Starsystem stars;
	public static RiverScroll river;
	public static potomove follower;
	/// <summary>
	/// These are the contact targets for the bank and splash commands, made fresh with each game
	/// scene.
	/// </summary>
	static GameObject bank, edge;
	/// <summary>
	/// This counts calls of Build, so Frames can tell that a frame ended by loading a scene.
	/// </summary>
	static int builds;

	public static void Main(string[] args)
	{
		// The status is printed once at start and once after each line. The loop ends at end of
		// input or once the game asks to quit, and later lines are then never read.
		Start(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "frog-data"));
		Console.WriteLine(Status());
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine(Run(line));
		}
	}

	/// <summary>Plays the device and opens the menu, as the phone starts the game.</summary>
	public static void Start(string dataFolder)
	{
		// Device values and the Build hook must be set before LoadLevel. The load only happens at
		// the end of the frame that Frames(1) runs, and that frame calls Build.
		Directory.CreateDirectory(dataFolder);
		Application.persistentDataPath = dataFolder;
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1080;
		Screen.height = 1920;
		Engine.Scenes = new[] { "startscn", "frog", "gameover" };
		Engine.BuildScene = Build;
		Application.LoadLevel("startscn");
		Frames(1);
	}

	/// <summary>
	/// Before any load, loadedLevel is 0, so this already reads startscn.
	/// </summary>
	public static string Scene { get { return Engine.Scenes[Application.loadedLevel]; } }

	/// <summary>Carries out one command and returns what the screen shows, or why nothing happened.</summary>
	public static string Run(string line)
	{
		// Empty entries are dropped, so a blank line gives no words and gets the cannot reply.
		Action action = Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		// Null means an unknown command or one not allowed in this scene; then nothing runs and no
		// frame passes.
		if (action == null) return "cannot '" + line.Trim() + "' in scene " + Scene;
		action();
		return Status();
	}

	public static string Status()
	{
		// The parts come in a fixed order, so tests can match runs of them. The game parts appear
		// only in the frog scene.
		string s = "scene " + Scene;
		if (Scene == "frog")
		{
			s += " | " + frog.scoreText.text + " | " + frog.highscoreText.text
				+ (frog.bonus.enabled ? " | bonus " + frog.bonus.text : "")
				+ (cam.camView ? " | play open" : " | camera flying in")
				+ (frog.play.activeSelf ? " | play and exit shown" : "")
				+ (stars.panel.enabled ? " | stars " + stars.stars.Count(star => star.activeSelf) : "")
				+ (MusicButtons.IsPlaying ? " | music on" : " | music off")
				+ (croc.anime.GetBool("eat") ? " | crocodile eats" : "");
		}
		if (Engine.OpenedURL != null) s += " | opens " + Engine.OpenedURL;
		// A page opened is reported once: clearing it keeps it out of the next status.
		Engine.OpenedURL = null;
		// Drawn holds only what the last frame's OnGUI drew, because the engine clears it before
		// each OnGUI pass.
		foreach (Rect r in Engine.Drawn)
		{
			s += " | photo at " + r.x + "," + r.y + " size " + r.width + "x" + r.height;
		}
		return s;
	}

	static Action Command(string[] w)
	{
		bool game = Scene == "frog", menu = Scene == "startscn";
		// An argument that is not a number becomes NaN and makes numbers false, which rules out
		// every case that needs numbers.
		float[] n = w.Skip(1).Select(a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
		bool numbers = !n.Any(float.IsNaN);
		// A command is its word and its count of arguments, or the whole click.
		switch (w.Length == 0 ? "" : w[0] == "click" ? string.Join(" ", w) : w[0] + "/" + n.Length)
		{
		// For example, "swipe 500 500 500 600" becomes swipe/4, while "click start" stays whole. A
		// case whose when clause fails falls through to the next case, or to null.
		case "frames/1" when numbers:
			return () => Frames((int)n[0]);
		case "key/1" when game && (w[1] == "W" || w[1] == "Q" || w[1] == "E"):
			// This parse is reached only for W, Q or E, so it cannot fail.
			KeyCode key = Enum.Parse<KeyCode>(w[1]);
			// The key is held for exactly one frame.
			return () => { Engine.SetKey(key, true); Frames(1); Engine.SetKey(key, false); };
		case "swipe/4" when game && numbers:
			// The press is seen in the first of five held frames. The release at the second point
			// shows one frame later, so a swipe takes six frames.
			return () => { Engine.SetMouse(true, new Vector3(n[0], n[1], 0)); Frames(5); Engine.SetMouse(false, new Vector3(n[2], n[3], 0)); Frames(1); };
		case "touch/0" when menu:
			return () => { Engine.SetTouchCount(1); Frames(1); Engine.SetTouchCount(0); };
		case "click start" when menu:
			return Then(starter.startfunc);
		case "click quit" when menu:
			return Then(starter.QuitApp);
		case "click credits" when menu:
			return Then(credits.Buttonclick);
		case "click music" when game:
			return Then(frog.music.audiostop);
		case "click rate" when game:
			return Then(frog.RateApp);
		// In the game, restart needs the play button shown; in the game-over scene it is always
		// allowed.
		case "click restart" when game ? frog.play.activeSelf : !menu:
			return Then(starter.restart);
		case "click menu" when !menu:
			return Then(starter.menuButton);
		case "click exit" when game && frog.exit.activeSelf:
			return Then(starter.Exitfunc);
		case "land/0" when game:
			return Then(() => Contact(Leaf(-1.5f), true));
		case "bank/0" when game:
			return Then(() => Contact(bank, true));
		case "splash/0" when game:
			return Then(() => Contact(edge, false));
		// Pickup is asked again when the action runs, and it finds the same object because no
		// frame passes in between.
		case "bonus/0" when game && Pickup() != null:
			return Then(() => frog.gameObject.SendMessage("OnTriggerEnter", Pickup().GetComponent<Collider>()));
		case "rest/1" when game && numbers:
			return Then(() =>
			{
				// The frog takes the given height, then is told it stays on the leaf nearest its
				// own spot.
				frog.transform.position = new Vector3(frog.transform.position.x, n[0], frog.transform.position.z);
				frog.gameObject.SendMessage("OnCollisionStay", new Collision { gameObject = Leaf(0) });
			});
		case "fall/0" when game:
			// Only the height changes, to -2. The scripts first see it in the frame that Then
			// runs.
			return Then(() => frog.transform.position = new Vector3(frog.transform.position.x, -2, frog.transform.position.z));
		case "pass/0" when game:
			return Then(() => leaves.gameObject.SendMessage("OnTriggerExit", frog.GetComponent<Collider>()));
		case "hitcam/0" when game:
			return Then(() => cam.gameObject.SendMessage("OnTriggerEnter", frog.GetComponent<Collider>()));
		}
		return null;
	}

	/// <summary>The event happens, then the frame in which the engine would deliver it runs.</summary>
	static Action Then(Action happening)
	{
		// The event goes first, so the frame after it acts on what the event changed.
		return () => { happening(); Frames(1); };
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			// The count is in outer frames: "frames 1" that ends in a scene load runs two engine
			// frames.
			int before = builds;
			Engine.Frame();
			// A new scene runs its first frame at once, as the engine starts it on loading.
			if (builds != before) Engine.Frame();
		}
	}

	static void Contact(GameObject other, bool landOn)
	{
		if (landOn)
		{
			// Landing places the frog 0.1 above the other object and stops it before the message
			// is sent. A splash only sends the message.
			frog.transform.position = other.transform.position + new Vector3(0, 0.1f, 0);
			frog.rb.velocity = Vector3.zero;
		}
		frog.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
	}

	/// <summary>The leaf nearest to the spot that far ahead of the frog.</summary>
	static GameObject Leaf(float ahead)
	{
		// At the start, the frog is at z 31.7, so an offset of -1.5 gives 30.2, which is Leaf0.
		// For equal distances OrderBy keeps child order, so the first leaf wins.
		Vector3 spot = frog.transform.position + new Vector3(0, 0, ahead);
		return leaves.GetComponentsInChildren<MoveLeaf>().OrderBy(l => (l.transform.position - spot).magnitude).First().gameObject;
	}

	static GameObject Pickup()
	{
		// The Bug prefab sits under the inactive holder and is never found; only active clones
		// count, first in creation order.
		return Engine.Objects.FirstOrDefault(o => o.tag == "bonus" && o.activeInHierarchy);
	}

	static GameObject Make(string name, Vector3 position = default, string tag = "Untagged", bool active = true)
	{
		// The constructor registers the object, so it gets messages from the next frame.
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = position;
		o.SetActive(active);
		return o;
	}

	static Text Label(string name, string text)
	{
		Text label = Make(name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static void Build(string scene)
	{
		// Build runs after the engine has cleared the old objects, so everything made here is new.
		builds++;
		if (scene == "startscn")
		{
			GameObject menuObject = Make("Menu");
			starter = menuObject.AddComponent<gamestart>();
			starter.load = Make("Loading", active: false);
			starter.ad = menuObject.AddComponent<ADMob>();
			credits = Make("Credits").AddComponent<Credits>();
			credits.Obtevia = new Texture();
			credits.jazz = new Font();
			Make("GoogleAnalytics").AddComponent<GoogleAnalytics>();
			menuFrog = Make("MenuFrog", new Vector3(0, 0, -10)).AddComponent<FrogMove>();
			menuFrog.frogposition = new Vector3(0, 0, 0);
			Make("Resolution").AddComponent<Resolution>();
			return;
		}
		if (scene == "gameover")
		{
			// The game-over scene holds only a camera aimed at an object named Frog and a
			// gamestart for its buttons.
			cam = Make("Camera", new Vector3(270, 5.5f, 35)).AddComponent<CamMove>();
			cam.target = Make("Frog", new Vector3(270, 0, 30));
			starter = cam.gameObject.AddComponent<gamestart>();
			starter.cam = cam;
			return;
		}
		// Prefabs sit under an inactive holder: they get no messages until Instantiate clones them.
		Transform prefabs = Make("Prefabs", active: false).transform;
		// Bug is the one pickup prefab, tagged bonus, with a collider; the leaf parent and each
		// leaf get it as points.
		GameObject pickup = Make("Bug", tag: "bonus");
		pickup.AddComponent<Collider>();
		pickup.transform.parent = prefabs;
		GameObject rock = Make("Rock"), log = Make("Log");
		rock.transform.parent = log.transform.parent = prefabs;

		// The player starts 0.1 above Land at the same x and z, where Contact would place a
		// landing frog.
		GameObject player = Make("Player", new Vector3(270.08f, 0.1f, 31.7f), "Player");
		frog = player.AddComponent<Movement>();
		frog.rb = player.AddComponent<Rigidbody>();
		frog.anim = player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		// The order in which the two sources are added fixes their index in GetComponents.
		player.AddComponent<AudioSource>();
		frog.collider = player.AddComponent<Collider>();
		frog.zoneId = "video";
		cam = Make("Camera", new Vector3(266.6f, 6.6f, 41)).AddComponent<CamMove>();
		cam.gameObject.AddComponent<Collider>();
		cam.target = player;
		cam.mov = frog;
		frog.script = cam;
		bank = Make("Land", new Vector3(270.08f, 0, 31.7f));
		edge = Make("RiverEdge", tag: "con");

		leaves = Make("Leaves").AddComponent<CharacterTracker>();
		leaves.offset = new Vector3(0, 0, -6);
		leaves.points = pickup;
		// The four leaves are spaced 1.5 apart towards -z: 30.2, 28.7, 27.2, 25.7.
		for (int i = 0; i < 4; i++)
		{
			GameObject leaf = Make("Leaf" + i, new Vector3(270.08f, 0, 30.2f - 1.5f * i), "leaf");
			leaf.transform.parent = leaves.transform;
			leaf.AddComponent<MoveLeaf>().points = pickup;
		}
		croc = Make("Crocodile", new Vector3(268, -0.8f, 30)).AddComponent<Crocmove>();
		croc.frog = player;
		croc.anime = croc.gameObject.AddComponent<Animator>();
		river = Make("River").AddComponent<RiverScroll>();
		river.speed = 0.1f;
		river.gameObject.AddComponent<Renderer>();

		MusicButtons music = Make("Music").AddComponent<MusicButtons>();
		music.audio = music.gameObject.AddComponent<AudioSource>();
		music.musicButton = music.gameObject.AddComponent<Button>();
		music.musicButton.image = music.gameObject.AddComponent<Image>();
		music.play = new Sprite();
		music.pause = new Sprite();
		frog.music = music;
		frog.scoreText = Label("Score", "Score:0");
		frog.highscoreText = Label("HighScore", "HighScore");
		frog.bonus = Label("Bonus", "+10");
		// The bonus text and the stars start hidden; Status reports them only once they are
		// enabled.
		frog.bonus.enabled = false;
		frog.play = Make("Play", active: false);
		frog.exit = Make("Exit", active: false);
		frog.sharebutton = Make("Share");
		frog.rateButton = Make("Rate");

		stars = Make("Stars").AddComponent<Starsystem>();
		stars.stars = new[] { Make("Star1", active: false), Make("Star2", active: false), Make("Star3", active: false) };
		stars.panel = stars.gameObject.AddComponent<RawImage>();
		stars.panel.enabled = false;
		stars.move = frog;
		starter = Make("GameStart").AddComponent<gamestart>();
		starter.cam = cam;
		// One ADMob serves both the frog and the game start, so their counts are shared.
		frog.intersitial = starter.ad = Make("ADMob").AddComponent<ADMob>();
		Spawn spawn = Make("Spawn").AddComponent<Spawn>();
		spawn.objects = new[] { rock, log };
		spawn.position = new Vector3(275, 0, 20);
		follower = Make("Follower", new Vector3(270, 20, -40)).AddComponent<potomove>();
		follower.frog = player;
	}
}
