// Stand-in for the Unity player: puts together the objects of MenuScene and PlayScene, runs a frame on each line of
// standard input and prints what the screen shows. Sound and art are blank placeholders.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Each input line advances game time by this many seconds times Time.timeScale, so 50 lines
	/// make one second at scale 1.
	/// </summary>
	public const float frameLength = 0.02f;
	static int frames;
	/// <summary>
	/// Holds the last screen printed. It starts null, so the first frame always prints, even an
	/// empty screen. Later frames print only when the text changes.
	/// </summary>
	static string screen;

	public static void Main()
	{
		Start();
		string line;
		// Application.Quit sets UnityPlayer.quit, and that check comes before ReadLine, so no
		// further line is read once a frame quits; end of input also stops the loop.
		while (!UnityPlayer.quit && (line = Console.ReadLine()) != null)
			Frame(line);
	}

	public static void Start()
	{
		// Loaders must be registered before Load, which looks the name up in this dictionary and
		// runs the builder it finds.
		UnityPlayer.loaders[Types.MENU_SCENE] = MenuScene;
		UnityPlayer.loaders[Types.PLAY_SCENE] = PlayScene;
		UnityPlayer.Load(Types.MENU_SCENE);
	}

	// A line: KeyCode names released, Name=value axes (joysticks=N controllers), any other token a button pressed.
	public static void Frame(string line)
	{
		// Released keys and pressed buttons last exactly one frame, while axes and joystick names
		// stay until a later line sets them again.
		Input.keysUp.Clear();
		Input.buttonsDown.Clear();
		foreach (string token in line.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
		{
			string[] pair = token.Split('=');
			KeyCode key;
			// A token that names a KeyCode member, or is any plain number, becomes a released key:
			// "Escape" and "27" both give KeyCode.Escape.
			if (Enum.TryParse(token, out key))
				Input.keysUp.Add(key);
			else if (pair[0] == "joysticks")
				Input.joystickNames = Enumerable.Range(1, int.Parse(pair[1])).Select(i => "Controller " + i).ToArray();
			else if (pair.Length == 2)
				Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
			else
				Input.buttonsDown.Add(token);
		}

		UnityPlayer.Frame(frameLength);
		frames++;
		// The screen is the GUI text drawn in this frame's OnGUI, followed by one "name: text" row
		// per scene object with a TextMesh, in scene order.
		string shown = string.Join("\n", GUILayout.drawn.Concat(UnityPlayer.scene
			.Where(o => o.GetComponent<TextMesh>() != null)
			.Select(o => o.name + ": " + o.GetComponent<TextMesh>().text)));
		if (shown != screen)
			Console.WriteLine("--- frame " + frames + " ---\n" + shown);
		screen = shown;
	}

	static AudioManager AudioObject()
	{
		GameObject audioObject = new GameObject("Audio");
		AudioManager audio = audioObject.AddComponent<AudioManager>();
		// Both sources are assigned directly because GetComponent<AudioSource> would only ever
		// return the first one.
		audio.musicSource = audioObject.AddComponent<AudioSource>();
		audio.sfxSource = audioObject.AddComponent<AudioSource>();
		// Clips carry only a name and a length, and the stub AudioSource uses that length to
		// decide when isPlaying turns false.
		audio.introClip = Clip("intro", 2f);
		audio.loopClip = Clip("loop", 8f);
		audio.bounceClip = Clip("bounce", 0.1f);
		audio.brickClip = Clip("brick", 0.2f);
		audio.tackleClip = Clip("tackle", 0.2f);
		return audio;
	}

	static AudioClip Clip(string name, float length)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	static void MenuScene()
	{
		// The menu manager sits on the same object as the AudioManager.
		AudioObject().gameObject.AddComponent<MenuManager>().skin = new GUISkin();
	}

	static void PlayScene()
	{
		AudioObject();
		GameObject ball = new GameObject("Ball");
		ball.AddComponent<Ball>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<BoxCollider>().size = new Vector3(0.06f, 0.06f, 0.06f);

		// Prefab objects stay out of the scene and never run. Player and Brick share this particle
		// prefab, and their clones come from Object.Instantiate.
		ParticleSystem burst = new GameObject("Particles", true).AddComponent<ParticleSystem>();
		burst.duration = 1f;
		burst.gameObject.AddComponent<Particles>();

		GameObject player = new GameObject("Player", true);
		player.AddComponent<Player>().tackleParticlePrefab = burst;
		player.AddComponent<Mover>();
		BoxCollider playerBox = player.AddComponent<BoxCollider>();
		playerBox.size = new Vector3(0.1f, 0.1f, 0.1f);
		// Because this box is a trigger, its overlaps send OnTriggerEnter instead of bouncing the
		// ball.
		playerBox.isTrigger = true;
		player.AddComponent<TeamAffiliation>();
		player.AddComponent<tk2dSprite>();
		player.AddComponent<TrailRenderer>();
		// The spawn holds the prefab's Player component, and instantiating a component returns the
		// matching component on the clone.
		new GameObject("PlayerSpawn").AddComponent<PlayerSpawn>().playerPrefab = player.GetComponent<Player>();

		GameObject brick = new GameObject("Brick", true);
		brick.AddComponent<Brick>().particlePrefab = burst;
		brick.AddComponent<TeamAffiliation>();
		brick.AddComponent<tk2dSprite>();
		brick.AddComponent<BoxCollider>().size = new Vector3(0.15f, 0.15f, 0.15f);
		Wall(Team.GREEN, -1.2f, brick.GetComponent<Brick>());
		Wall(Team.RED, 1.4f, brick.GetComponent<Brick>());

		Rect bounds = Types.bounds;
		// Each edge is a box 0.1 thick, centred 0.05 outside a bound, so its inner face lies on
		// the bound. The left edge spans xMin-0.1 to xMin, is as long as the bounds are tall, and
		// is centred on y 0.
		Edge(new Vector3(bounds.xMin - 0.05f, 0f, 0f), new Vector3(0.1f, bounds.yMax - bounds.yMin, 1f));
		Edge(new Vector3(bounds.xMax + 0.05f, 0f, 0f), new Vector3(0.1f, bounds.yMax - bounds.yMin, 1f));
		Edge(new Vector3(0f, bounds.yMin - 0.05f, 0f), new Vector3(bounds.xMax - bounds.xMin, 0.1f, 1f));
		Edge(new Vector3(0f, bounds.yMax + 0.05f, 0f), new Vector3(bounds.xMax - bounds.xMin, 0.1f, 1f));

		Text("Alert").AddComponent<ScoreManager>();
		Text("GreenScore").AddComponent<GreenScore>();
		Text("RedScore").AddComponent<RedScore>();
	}

	// Two rows of eight bricks, 0.2 apart, each 0.15 wide, the spawn at the wall's right row.
	static void Wall(Team team, float x, Brick brickPrefab)
	{
		GameObject wall = new GameObject(team + "BrickSpawn");
		wall.transform.position = new Vector3(x, 0.1f, 0f);
		BrickSpawn spawn = wall.AddComponent<BrickSpawn>();
		spawn.team = team;
		spawn.brickPrefab = brickPrefab;
		spawn.rows = 2;
		spawn.columns = 8;
		spawn.spacing = 0.2f;
	}

	/// <summary>
	/// Edges have no Rigidbody, so physics never moves them; as non-trigger boxes, they bounce any
	/// rigidbody that hits them.
	/// </summary>
	static void Edge(Vector3 position, Vector3 size)
	{
		GameObject edge = new GameObject("Edge");
		edge.transform.position = position;
		edge.AddComponent<BoxCollider>().size = size;
	}

	static GameObject Text(string name)
	{
		GameObject text = new GameObject(name);
		text.AddComponent<TextMesh>();
		return text;
	}
}
