// The host: plays the Unity engine's part for the scripts in src/. It builds the Menu and Game scenes in
// code, with each script's public fields set as a scene would set them, runs the frames through the
// engine stand-in (stubs/UnityEngine) and hands the player's typed commands on. See README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	// What the scene wires to each button's click.
	static readonly Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>();

	public static void Main()
	{
		// The Menu scene is built and woken before the first command is read, but no frame runs
		// until a command asks for one.
		Start();
		string line;
		// Reading stops at the end of input or at a line that is just quit, with spaces around it
		// allowed; either way the started scripts then get OnApplicationQuit once.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Command(line);
		Engine.Broadcast("OnApplicationQuit");
	}

	/// <summary>Loads the Menu scene, as the engine does at start.</summary>
	public static void Start()
	{
		// Engine.Load destroys the old scene's objects and then calls this, so it must be set
		// before the LoadLevel below; any name other than Menu builds the Game scene.
		Engine.LoadScene = scene =>
		{
			clicks.Clear();
			if (scene == "Menu") BuildMenu();
			else BuildGame();
		};
		Application.LoadLevel("Menu");
	}

	/// <summary>Runs one typed command, then the frames it needs.</summary>
	public static void Command(string line)
	{
		// Runs of spaces give no empty words, so a blank line does nothing and runs no frame.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try
		{
			// Input commands get exactly one frame so the scripts' FixedUpdate and Update see
			// them; a bad number, an unknown name or a missing word lands in the catch and is
			// printed instead of ending the program.
			if (Run(words)) Engine.Frame();
		}
		catch (Exception e)
		{
			Console.WriteLine(e.Message);
		}
	}

	/// <summary>NAME is an object's name; NAME#k picks the k-th of that name, in creation order.
	/// Input goes only to shown objects: active, with active parents.</summary>
	public static GameObject Find(string name, bool shown = false)
	{
		var parts = name.Split('#');
		// For Rock#2 the index is 1, and without a # it is 0; Rock#0 gives -1, which
		// ElementAtOrDefault turns into null and so into the exception below.
		var index = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
		// Engine.Scene keeps creation order and the shown filter comes before the index, so with
		// shown set the count runs over shown objects only; a prefab taken out of the scene is
		// never found.
		return Engine.Scene.Where(g => g.name == parts[0] && (!shown || Shown(g))).ElementAtOrDefault(index)
			?? throw new ArgumentException("no " + (shown ? "shown " : "") + "object " + name);
	}

	static bool Run(string[] words)
	{
		// Commands in this switch take no shown target; frames, screen and show return false
		// because they run their own frames or none, while key, hit and the commands below want
		// one frame afterwards.
		switch (words[0])
		{
			case "frames":
				for (var i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
				return false;
			case "screen":
				Screen.SetResolution(int.Parse(words[1]), int.Parse(words[2]), false);
				return false;
			case "show":
				if (words.Length > 1) Show(Find(words[1]));
				else foreach (var g in Engine.Scene) Console.WriteLine(g.name + (g.activeSelf ? "" : " (inactive)"));
				return false;
			case "key":
				// The key is held only through the next frame, which Command runs, because
				// Engine.Frame clears the keys at its end.
				Engine.KeyDown(words[1]);
				return true;
			case "hit":
				// Targets here need not be shown, and the contact is refused before any message is
				// sent when either side lacks an enabled BoxCollider2D.
				GameObject a = Find(words[1]), b = Find(words[2]);
				if (!Solid(a) || !Solid(b))
				{
					Console.WriteLine("no contact: a collider is missing or disabled");
					return false;
				}
				a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
				b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
				return true;
		}
		// From here a second word naming a shown object is required; a missing word throws, and
		// Command prints the error.
		var target = Find(words[1], true);
		switch (words[0])
		{
			case "press":
				// Each component that takes pointer events gets the press, in component order; an
				// object without one ignores it but still gets a frame.
				foreach (var handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
				return true;
			case "release":
				foreach (var handler in target.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(new PointerEventData());
				return true;
			case "click":
				if (!clicks.TryGetValue(target, out var click)) throw new ArgumentException("nothing to click on " + words[1]);
				click();
				return true;
			case "hover":
				target.SendMessage("OnMouseOver");
				return true;
			case "leave":
				target.SendMessage("OnMouseExit");
				return true;
		}
		throw new ArgumentException("unknown command " + words[0]);
	}

	static bool Solid(GameObject g)
	{
		var collider = g.GetComponent<BoxCollider2D>();
		return collider != null && collider.enabled;
	}

	static bool Shown(GameObject g) => g.activeSelf && (g.transform.parent == null || Shown(g.transform.parent.gameObject));

	static void Show(GameObject g)
	{
		var t = g.transform;
		Console.WriteLine($"{g.name} tag {g.tag} active {g.activeSelf} position {t.position} rotation {t.rotation} scale {t.localScale}");
		// One line per component, with the state the tests and the player check for the common
		// types; any other type prints just its name.
		foreach (var component in g.GetComponents<Component>())
			Console.WriteLine("  " + component.GetType().Name + " " + component switch
			{
				Text text => '"' + text.text + '"',
				Image image => $"sprite {image.sprite?.name} override {image.overrideSprite?.name}",
				SpriteRenderer renderer => $"sprite {renderer.sprite?.name} size {renderer.sprite?.bounds.size}",
				AudioSource audio => $"enabled {audio.enabled} clip {audio.clip?.name} playing {audio.isPlaying}",
				Animator animator => $"Colliding {animator.GetBool("Colliding")} PlayCliched {animator.GetBool("PlayCliched")}",
				Rigidbody2D body => $"velocity {body.velocity}",
				BoxCollider2D collider => $"enabled {collider.enabled}",
				Camera camera => $"rect {camera.rect}",
				LineRenderer line => string.Join(" ", Enumerable.Range(0, line.positionCount).Select(i => (Vector2)line.GetPosition(i))),
				ParticleSystem particles => $"playing {particles.isPlaying}",
				_ => ""
			});
	}

	/// <summary>
	/// The GameObject constructor already adds the object to Engine.Scene, so everything made here
	/// is live unless it is taken out.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		return g;
	}

	static Text Label(string name, GameObject parent = null) => Make(name, parent: parent).AddComponent<Text>();

	/// <summary>A button that loads the Game scene: Play, and Retry in the two end menus.</summary>
	static void Navigation(string name, GameObject parent = null)
	{
		// A click calls NavigateToSceene2, and playAnimation is the Animator on the same button.
		var button = Make(name, parent: parent);
		var navigation = button.AddComponent<NavigationBetween>();
		navigation.playAnimation = button.AddComponent<Animator>();
		clicks[button] = navigation.NavigateToSceene2;
	}

	static void BuildMenu()
	{
		Make("Camera", "MainCamera").AddComponent<Camera>();
		Navigation("Play");
		var softBody = Make("SoftBody");
		softBody.AddComponent<LineRenderer>();
		softBody.AddComponent<VerletMain>();
		Make("Script").AddComponent<NewBehaviourScript>();
	}

	static GameObject Hold(string tag, float y)
	{
		// Name and tag are the same, so a hold can be looked up either way.
		var hold = Make(tag, tag);
		hold.transform.position = new Vector2(0.5f, y);
		hold.AddComponent<Rigidbody2D>();
		hold.AddComponent<BoxCollider2D>();
		hold.AddComponent<Animator>();
		hold.AddComponent<Player>();
		return hold;
	}

	static GameObject Rock(float x, float y)
	{
		var rock = Make("Rock", "Rocks");
		rock.transform.position = new Vector2(x, y);
		rock.AddComponent<SpriteRenderer>().sprite = new Sprite("Rock", new Vector2(1, 1));
		rock.AddComponent<BoxCollider2D>();
		rock.AddComponent<DetectColusion>();
		rock.AddComponent<Rock>();
		return rock;
	}

	static void BuildGame()
	{
		var camera = Make("Camera", "MainCamera");
		var view = camera.AddComponent<Camera>();
		var letterbox = camera.AddComponent<ReciseResolution>();
		letterbox.x = 9;
		letterbox.y = 16;

		var candy = Hold("candy", 1);
		var tack = Hold("tack", -1);
		var rope = Make("Rope");
		var contactArea = Make("ContactArea");
		var background = Make("Background");
		background.AddComponent<SpriteRenderer>().sprite = new Sprite("Background", new Vector2(9, 16));
		// Three rocks are placed first, so generated rocks come after them in creation order; the
		// fourth is made only to be cloned and is taken out below.
		Rock(-1, -4);
		Rock(1, -2);
		Rock(0, 0);
		var rockPrefab = Rock(0, 0);
		var goatPrefab = Make("Goat");
		goatPrefab.AddComponent<Goat>();
		goatPrefab.AddComponent<Animator>();
		// Outside Engine.Scene the prefabs get no Awake, Start or frame messages, and no tag or
		// name lookup finds them, but Instantiate can still copy them.
		Engine.Scene.Remove(rockPrefab);
		Engine.Scene.Remove(goatPrefab);

		var retryMenu = Make("RetryMenu");
		var highScoreMenu = Make("HighScoreMenu");
		var pauseMenu = Make("PauseMenu");
		// Both end menus hold a button named Retry; with only one menu active, click Retry finds
		// the shown one.
		Navigation("Retry", retryMenu);
		Navigation("Retry", highScoreMenu);
		// The menus are hidden after their children are made; Shown checks parents, so the labels
		// and buttons inside are hidden too.
		foreach (var menu in new[] { retryMenu, highScoreMenu, pauseMenu }) menu.SetActive(false);

		var music1 = Make("Music1").AddComponent<AudioSource>();
		var music2 = Make("Music2").AddComponent<AudioSource>();
		var flyingYoddle = Make("FlyingYoddle");
		flyingYoddle.AddComponent<AudioSource>();
		var bottomColider = Make("BottomColider");
		bottomColider.transform.position = new Vector2(0, -6);
		bottomColider.AddComponent<BoxCollider2D>();
		var fall = bottomColider.AddComponent<BottomColider>();
		fall.menuRetry = retryMenu;
		fall.menuHighScore = highScoreMenu;
		fall.Top = candy;
		fall.Bottom = tack;
		fall.Rope = rope;

		var gameObject = Make("Game");
		var game = gameObject.AddComponent<Game>();
		game.Top = candy;
		game.Bottom = tack;
		game.ContactArea = contactArea;
		game.followCamera = view;
		game.GuiTotalScore = Label("TotalScore", retryMenu);
		game.GuiLastScore = Label("LastScore", retryMenu);
		game.GuiTotalScoreBest = Label("TotalScoreBest", highScoreMenu);
		game.GuiLastScoreBest = Label("LastScoreBest", highScoreMenu);
		game.myAudio1 = music1;
		game.myAudio2 = music2;
		game.SoundTrackAmount = 10;
		game.FlyingYoddle = flyingYoddle;
		game.BottomColider = bottomColider;
		game.RelicePower = new Vector2(1.5f, 6);
		gameObject.AddComponent<AudioSource>();
		gameObject.AddComponent<AdvertisementTest>();
		gameObject.AddComponent<Control>();
		gameObject.AddComponent<MainScore>().GuiLastScore = Label("MainScore");
		gameObject.AddComponent<MenuAppearScript>().menu = pauseMenu;
		var rocks = gameObject.AddComponent<RocksGenerator>();
		rocks.min_AmountOfRocksDificultyRange = 7;
		rocks.max_AmountOfRocksDificultyRange = 9;
		rocks.pRefub = rockPrefab;
		rocks.pBackGround = background;
		var goats = gameObject.AddComponent<Goats>();
		goats.pGoatAmount = 2;
		goats.pRefubGoat = goatPrefab;

		var tap = Make("Tap");
		tap.AddComponent<Image>();
		tap.AddComponent<PowerButton>();
		var swing = Make("Swing");
		swing.AddComponent<Image>();
		// Swing carries both an Image and a Button; PowerScript receives the Button, and a child
		// object named Text sits under Swing.
		swing.AddComponent<PowerScript>().myButton = swing.AddComponent<Button>();
		Label("Text", swing);

		var on = Make("On");
		on.AddComponent<Image>().sprite = new Sprite("On", new Vector2(1, 1));
		var off = Make("Off");
		off.AddComponent<Image>().sprite = new Sprite("Off", new Vector2(1, 1));
		var sound = Make("Sound");
		sound.AddComponent<Image>();
		var soundControl = sound.AddComponent<SoundControl>();
		soundControl.Game = gameObject;
		soundControl.ThinYoddle = flyingYoddle;
		soundControl.On = on;
		soundControl.Off = off;
		clicks[sound] = soundControl.changeSoundState;

		var particles = Make("Particles");
		var system = particles.AddComponent<ParticleSystem>();
		// ParticleScript's particle field gets the camera, while PlayParticles gets the particle
		// system as PlayStop.
		particles.AddComponent<ParticleScript>().particle = view;
		var playParticles = particles.AddComponent<PlayParticles>();
		playParticles.BackgroundSprite = tap;
		playParticles.PlayStop = system;
	}
}
