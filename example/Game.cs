// The start: a console host that does the Unity player's part and no more. It builds each scene's objects when a
// level loads, runs frames and takes typed commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Game
{
	/// <summary>
	/// Build sets this when Engine.Step builds a scene at the end of a step. Frame reads it to run
	/// one more step, so the new scene's Start and OnGUI have run before the next command.
	/// </summary>
	bool loaded;

	public static void Main(string[] args)
	{
		// Only the flag --android is read, anywhere among the arguments; it switches
		// Application.platform to Android.
		Game game = new Game(args.Contains("--android"));
		string line;
		// The loop ends when a script calls Application.Quit or standard input runs out.
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			// A failed command of these three exception types prints its message and the loop goes
			// on, so a missing word (IndexOutOfRangeException) or a bad number (FormatException)
			// costs only that line. Any other exception ends the program.
			try
			{
				game.Run(line);
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine(e.Message);
			}
		}
	}

	public Game(bool android)
	{
		// A fixed screen makes the rects that scripts compute from Screen repeatable. For example,
		// the shootPad area at 1100,540 of size 160x160 ends at 1260,700, inside 1280x720.
		Screen.width = 1280;
		Screen.height = 720;
		if (android)
			Application.platform = RuntimePlatform.Android;
		// LoadLevel(0) and any script's LoadLevel(int) index into this order, so index 0 is
		// mainMenu.
		Application.levels = new[] { "mainMenu", "chooseRace", "playerSelect", "help", "achievements", "settings",
			"motoRacing", "motoRacingKid", "policeMode", "endGame", "closing" };
		// This must be set before LoadLevel. LoadLevel only records the name, and the scene is
		// built by this callback at the end of the first step that Frame runs.
		Engine.buildScene = Build;
		Application.LoadLevel(0);
		Frame();
	}

	public void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// rest keeps inner spaces, so click and load accept names with spaces. The other commands
		// take single words from words.
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
		case "click":
			// The button must be in the list drawn by the last frame. Its name is the texture's
			// name, else the style's name, else its text.
			if (!GUI.drawn.Any(d => d.kind == "Button" && d.name == rest))
				throw new ArgumentException("no control " + rest + " on the screen");
			GUI.click = rest;
			// The click's frame, then one that draws what it changed.
			Frame();
			Frame();
			break;
		case "key":
			// GetKeyDown and GetKeyUp fall in separate frames, because Input.EndFrame empties both
			// sets after every step.
			Input.keysDown.Add(Key(words[1]));
			Frame();
			Input.keysUp.Add(Key(words[1]));
			Frame();
			break;
		case "down":
			Input.keysDown.Add(Key(words[1]));
			Frame();
			break;
		case "up":
			Input.keysUp.Add(Key(words[1]));
			Frame();
			break;
		case "type":
			GUI.typed = rest;
			Frame();
			break;
		case "swipe":
			// Only two frames run: the press frame, then one in which the pointer has already
			// moved and is released.
			Press(words[1], words[2]);
			Input.mousePosition = new Vector3(Number(words[3]), Number(words[4]), 0);
			Release();
			break;
		case "press":
			Press(words[1], words[2]);
			break;
		case "release":
			Release();
			break;
		case "wait":
			// Frames are seconds divided by the 0.02 step and rounded, so "wait 1" runs 50 frames
			// and a zero or negative time runs none.
			for (int frames = (int)Math.Round(Number(words[1]) / Engine.step); frames > 0; frames--)
				Frame();
			break;
		case "hit":
			// Neither object moves. Every component of each object gets the message naming the
			// other object, with the other object's Collision for hit and its collider for touch.
			Engine.Contact(Find(words[1]), Find(words[2]), "OnCollisionEnter", o => new Collision { gameObject = o });
			Frame();
			break;
		case "touch":
			Engine.Contact(Find(words[1]), Find(words[2]), "OnTriggerEnter", o => o.collider);
			Frame();
			break;
		case "move":
			// This teleports the object. Find only sees active objects.
			Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
			Frame();
			break;
		case "load":
			if (!Application.levels.Contains(rest))
				throw new ArgumentException("no scene " + rest);
			Application.LoadLevel(rest);
			Frame();
			break;
		case "gui":
			// Each entry is indented two spaces per window depth. Text is quoted only when it
			// differs from the name and is not empty. A Label named title with text Go at 10,20,
			// 100x30, prints as: Label title "Go" [10,20 100x30].
			foreach (GUI.Drawn d in GUI.drawn)
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}{1} {2}{3} [{4:0},{5:0} {6:0}x{7:0}]",
					new string(' ', 2 * d.depth), d.kind, d.name, d.text == d.name || d.text == string.Empty ? string.Empty : " \"" + d.text.Replace("\n", "\\n") + "\"",
					d.rect.x, d.rect.y, d.rect.width, d.rect.height));
			break;
		case "objects":
			foreach (GameObject o in Engine.objects.Where(o => o.active))
				Console.WriteLine(o.name + " [" + o.tag + "] " + o.transform.position);
			break;
		case "prefs":
			// The keys print in sorted order, since values is a SortedDictionary.
			foreach (var pref in PlayerPrefs.values)
				Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
			break;
		default:
			throw new ArgumentException("unknown command " + words[0]);
		}
	}

	// One frame; a level loaded at its end gets a frame of its own, so that its screen is drawn.
	void Frame()
	{
		// The flag is cleared before each step, so the recursion continues only while each extra
		// step itself loads a level.
		loaded = false;
		Engine.Step();
		if (loaded)
			Frame();
	}

	void Press(string x, string y)
	{
		Input.mousePosition = new Vector3(Number(x), Number(y), 0);
		// EndFrame clears pointerDown after this frame, while pointerHeld stays true until
		// Release.
		Input.pointerDown = Input.pointerHeld = true;
		Frame();
	}

	void Release()
	{
		// pointerUp is true for just the release frame.
		Input.pointerUp = true;
		Input.pointerHeld = false;
		Frame();
	}

	static KeyCode Key(string name)
	{
		// Parsing ignores case, so "escape" gives KeyCode.Escape. An unknown name throws
		// ArgumentException, which Main prints.
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	static float Number(string text)
	{
		// The invariant culture keeps "1.5" meaning one and a half under any locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		// An inactive object is not found, so naming it gives the "no object" error.
		GameObject found = GameObject.Find(name);
		if (found == null)
			throw new ArgumentException("no object " + name);
		return found;
	}

	void Build(string level)
	{
		// Engine.Step has already emptied the scene, so a level with no case below loads with no
		// objects.
		loaded = true;
		Console.WriteLine("level " + level);
		switch (level)
		{
		case "mainMenu":
			AudioPlayer("audioPlayer");
			Add<mainMenu>(new GameObject("mainMenu"));
			break;
		case "chooseRace":
			AudioPlayer("audioPlayer");
			Add<chooseRace>(new GameObject("chooseRace"));
			break;
		case "playerSelect":
			AudioPlayer("audioPlayer");
			CarSelect();
			break;
		case "help":
			AudioPlayer("audioPlayer");
			// levelName is set after Add, so Placeholders has already run.
			Add<credits>(new GameObject("credits")).levelName = "mainMenu";
			break;
		case "achievements":
			Add<ach>(new GameObject("ach"));
			break;
		case "closing":
			AudioPlayer("soundObject");
			closing exit = Add<closing>(new GameObject("closing"));
			exit.loading = new GameObject("loading");
			exit.txt = new GameObject("txt");
			break;
		case "motoRacing":
		case "motoRacingKid":
		case "policeMode":
			Race();
			break;
		}
	}

	static void AudioPlayer(string name)
	{
		GameObject player = new GameObject(name);
		player.AddComponent<AudioSource>();
		Add<changeSoundWithScene>(player).playerO = player;
	}

	static void CarSelect()
	{
		// Car n stands at x = 10(n-1) and costs 50(n-1): car 2 costs 50 and car 6 costs 250. cars
		// is indexed 1 to 4 and carPrices 2 to 6.
		carSelect select = Add<carSelect>(new GameObject("carSelect"));
		new GameObject("cars");
		for (int car = 1; car <= 4; car++)
		{
			select.cars[car] = new GameObject("PlayerCar" + car);
			new GameObject("car" + car + "Pos").transform.position = new Vector3(10 * (car - 1), 0, 0);
		}
		for (int car = 2; car <= 6; car++)
			select.carPrices[car] = 50 * (car - 1);
	}

	static void Race()
	{
		Add<gameManager>(new GameObject("gameManager"));
		GameObject player = Solid("Player", "Player", 0);
		// This overrides the z set by Solid, placing the player at x 1.5 on the start line.
		player.transform.position = new Vector3(1.5f, 0, 0);
		player.AddComponent<Rigidbody>();
		Sounding(player);
		// The explosion starts inactive, so Find misses it and its components get no messages
		// until it is activated.
		Add<carCollision>(player).explosion = new GameObject("explosion") { active = false };

		GameObject misile = new GameObject("misile");
		Sounding(misile);
		missile_fire fire = Add<missile_fire>(misile);
		// The bullet is an inactive template. Instantiate copies its components into a new, active
		// object.
		fire.bullet = Solid("missile", "missile", 0);
		fire.bullet.AddComponent<Rigidbody>();
		fire.bullet.active = false;
		fire.speed = 2000;
		fire.destroyTime = 3;
		fire.shootPad = new GameObject("shootPad").AddComponent<Joystick>();
		// This is the bottom-right corner. "press 1150 600" holds the pointer inside it.
		fire.shootPad.area = new Rect(1100, 540, 160, 160);
		new GameObject("spawnPos").transform.position = new Vector3(0, 0, 2);
		new GameObject("Main Camera").transform.position = new Vector3(0, 3, -6);

		// Traffic lies ahead along z (20, 40, 60) and the police car lies behind at -15.
		TrafficCar("traffic1", "traffics", 20);
		TrafficCar("traffic2", "traffics", 40);
		TrafficCar("ambulance", "amb", 60);
		Solid("police", "police", -15);
		GameObject computer = new GameObject("computerCar");
		computer.AddComponent<Rigidbody>();
		computerCars driver = Add<computerCars>(computer);
		driver.FrontLeftWheel = computer.AddComponent<WheelCollider>();
		driver.FrontRightWheel = computer.AddComponent<WheelCollider>();

		foreach (string name in new[] { "coin1", "coin2" })
		{
			GameObject coin = Solid(name, "coin", 30);
			Sounding(coin);
			coin.AddComponent<Renderer>();
		}
		Solid("heart", "heart", 70);
		Solid("shield", "shield", 80);
		Solid("missileBonus", "missileBonus", 90);
		Solid("changeLap", "Untagged", 100);
		Solid("deadObj", "deadObj", 35);
		for (int shot = 1; shot <= 4; shot++)
			Solid("fire" + shot, "fire", 5);
	}

	static void TrafficCar(string name, string tag, float z)
	{
		GameObject car = Solid(name, tag, z);
		car.AddComponent<Rigidbody>();
		car.AddComponent<Renderer>();
		Sounding(car);
		Add<Traffic>(car).smoke = new GameObject("smoke") { active = false };
		car.AddComponent<destroyObjects>();
	}

	static GameObject Solid(string name, string tag, float z)
	{
		// Every Solid has a Collider, so touch passes a non-null collider for it.
		GameObject solid = new GameObject(name) { tag = tag };
		solid.transform.position = new Vector3(0, 0, z);
		solid.AddComponent<Collider>();
		return solid;
	}

	// An audio source whose blank clip is named after its object.
	static void Sounding(GameObject owner)
	{
		owner.AddComponent<AudioSource>().clip = new AudioClip { name = owner.name };
	}

	static T Add<T>(GameObject owner) where T : Component, new()
	{
		// AddComponent sends Awake before Placeholders runs, so Awake still sees those fields
		// null.
		T script = owner.AddComponent<T>();
		Placeholders(script);
		return script;
	}

	// Fills each empty texture, clip, style and skin field with a blank placeholder named after the field.
	static void Placeholders(Component script)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// A texture array is filled slot by slot even when the field itself is set. A null
			// slot 1 of a field named icons becomes "icons[1]". A null array stays null.
			Texture[] textures = field.GetValue(script) as Texture[];
			for (int i = 0; textures != null && i < textures.Length; i++)
				textures[i] = textures[i] ?? Blank(field.Name + "[" + i + "]");
			if (field.GetValue(script) != null)
				continue;
			if (field.FieldType == typeof(Texture))
				field.SetValue(script, Blank(field.Name));
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip { name = field.Name });
			else if (field.FieldType == typeof(GUIStyle))
				field.SetValue(script, new GUIStyle { name = field.Name });
			else if (field.FieldType == typeof(GUISkin))
				field.SetValue(script, new GUISkin { name = field.Name, button = new GUIStyle { name = "button" }, textField = new GUIStyle { name = "textField" } });
		}
	}

	static Texture Blank(string name)
	{
		// Every placeholder texture is 100 by 100.
		return new Texture { name = name, width = 100, height = 100 };
	}
}
