/*
 * Runs the lobby. Each frame it toggles keyboard players, gives newly found joysticks a team,
 * flips teams on action presses, and loads the play scene when Start is pressed with players on
 * both sides and no joystick missing. Each new player joins the smaller team, green on a tie.
 * OnGUI draws help text, two team columns and credits from the same DataStore state, which is the
 * only thing carried into play.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	public GUISkin skin;

	private const float helpMarginHoriz = 100f;
	private const float helpMarginVertRatio = 0.3f;
	private float helpMarginVert;
	private const float creditMarginHoriz = 100f;
	private const float creditMarginVert = 175f;
	private const float playerListWidth = 300f;
	private const float playerListMarginHoriz = 75f;
	private const float playerListMarginVertMax = 375f;
	private const float playerListMarginVertOffset = 250f;
	private const string joystickPlayerString = "Joystick ";
	private const string keyboard1PlayerString = "WASD+V";
	private const string keyboard2PlayerString = "ARROWS+\"";
	/// <summary>
	/// Stored as a float so the division in OnGUI is not integer division.
	/// </summary>
	private const float maxPlayers = 12f;

	private static Color playerNameOffsetColor = new Color(0.3f, 0.3f, 0.3f, 1f);

	AudioManager audio;

	// Use this for initialization
	void Start () {

		// Taken from this object, so the AudioManager must sit on the same GameObject.
		audio = GetComponent<AudioManager>();
		helpMarginVert = Screen.height * helpMarginVertRatio;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}

		if (Input.GetKeyUp(KeyCode.Alpha1))
		{
			// Toggles on key release. Turning a player on puts it on the smaller team, green on a
			// tie, so two presses in an empty lobby place one player on each side.
			DataStore.keyboardPlayer1 = !DataStore.keyboardPlayer1;
			if (DataStore.keyboardPlayer1)
			{
				if (DataStore.GetTeamPlayers(Team.GREEN) <= DataStore.GetTeamPlayers(Team.RED))
					DataStore.keyboardTeam1 = Team.GREEN;
				else
					DataStore.keyboardTeam1 = Team.RED;
			}
			else
			{
				// NONE keeps a disabled player out of every team count.
				DataStore.keyboardTeam1 = Team.NONE;
			}

			audio.PlayClip(audio.bounceClip);
		}
		if (Input.GetKeyUp(KeyCode.Alpha2))
		{
			DataStore.keyboardPlayer2 = !DataStore.keyboardPlayer2;
			if (DataStore.keyboardPlayer2)
			{
				if (DataStore.GetTeamPlayers(Team.GREEN) <= DataStore.GetTeamPlayers(Team.RED))
					DataStore.keyboardTeam2 = Team.GREEN;
				else
					DataStore.keyboardTeam2 = Team.RED;
			}
			else
			{
				DataStore.keyboardTeam2 = Team.NONE;
			}

			audio.PlayClip(audio.bounceClip);
		}

		if (Input.GetButtonDown(Types.START_BUTTON))
		{
			// Starting needs at least one player, no missing joystick and a player on each team;
			// otherwise the brick sound plays instead.
			if (GetPlayers() > 0 && !ControllerUnplugged() && DataStore.GetTeamPlayers(Team.GREEN) > 0 && DataStore.GetTeamPlayers(Team.RED) > 0)
				Application.LoadLevel(Types.PLAY_SCENE);
			else
				audio.PlayClip(audio.brickClip);
		}

		// Joysticks are only ever added. When more names are reported, each new one gets a team in
		// turn, so three new pads with both teams empty go green, red, green.
		int joystickCount = Input.GetJoystickNames().Length;
		if (joystickCount > DataStore.joystickPlayers)
		{
			for (int i = 0; i < joystickCount - DataStore.joystickPlayers; i++)
			{
				if (DataStore.GetTeamPlayers(Team.GREEN) <= DataStore.GetTeamPlayers(Team.RED))
					DataStore.joystickTeams.Add(Team.GREEN);
				else
					DataStore.joystickTeams.Add(Team.RED);
			}

			// A lower count leaves joystickPlayers unchanged, which is the difference
			// ControllerUnplugged detects.
			DataStore.joystickPlayers = joystickCount;
			audio.PlayClip(audio.bounceClip);
		}

		for (int i = 0; i < DataStore.joystickPlayers; i++)
		{
			// Action buttons are numbered from 1, matching the "Joystick n" labels and the player
			// numbers PlayerSpawn assigns.
			if (Input.GetButtonDown(Types.ACT_BUTTON_STR + (i+1)))
			{
				DataStore.joystickTeams[i] = Types.GetOpposingTeam(DataStore.joystickTeams[i]);
				audio.PlayClip(audio.bounceClip);
			}
		}

		// Only enabled keyboard players can switch team; GetOpposingTeam maps anything but GREEN
		// to GREEN.
		if (DataStore.keyboardPlayer1 && Input.GetButtonDown(Types.ACT_BUTTON_STR + Types.KB1_SUFFIX))
		{
			DataStore.keyboardTeam1 = Types.GetOpposingTeam(DataStore.keyboardTeam1);
			audio.PlayClip(audio.bounceClip);
		}
		if (DataStore.keyboardPlayer2 && Input.GetButtonDown(Types.ACT_BUTTON_STR + Types.KB2_SUFFIX))
		{
			DataStore.keyboardTeam2 = Types.GetOpposingTeam(DataStore.keyboardTeam2);
			audio.PlayClip(audio.bounceClip);
		}
	}

	int GetPlayers()
	{
		// Counts live joysticks rather than joystickPlayers, so the result can differ from the
		// stored list while a pad is missing.
		int players = Input.GetJoystickNames().Length;
		if (DataStore.keyboardPlayer1)
			players++;
		if (DataStore.keyboardPlayer2)
			players++;
		
		return players;
	}

	bool ControllerUnplugged()
	{
		return Input.GetJoystickNames().Length < DataStore.joystickPlayers;
	}

	void PrintPlayerList(Team team)
	{
		// Every player gets a row in both columns, left blank on the other team's side, so the two
		// columns line up row by row.
		for (int i = 0; i < DataStore.joystickPlayers; i++)
		{
			if (DataStore.joystickTeams[i] == team)
				GUILayout.Label(joystickPlayerString + (i+1));
			else
				GUILayout.Label("");
		}

		if (DataStore.keyboardPlayer1)
		{
			if (DataStore.keyboardTeam1 == team)
				GUILayout.Label(keyboard1PlayerString);
			else
				GUILayout.Label("");
		}

		if (DataStore.keyboardPlayer2)
		{
			if (DataStore.keyboardTeam2 == team)
				GUILayout.Label(keyboard2PlayerString);
			else
				GUILayout.Label("");
		}
	}

	void OnGUI()
	{
		GUI.skin = skin;
		// The skin's label and toggle colours are changed for each team column, so the original is
		// saved and restored after each one.
		Color defaultColor = GUI.skin.label.normal.textColor;

		GUILayout.BeginArea(new Rect(helpMarginHoriz, helpMarginVert, Screen.width - helpMarginHoriz*2, Screen.height - helpMarginVert));

		if (!ControllerUnplugged())
		{
			GUILayout.Label("Left stick to run, A to tackle and shoot");
			GUILayout.Label("Press Start or Enter to start game\n");
			GUILayout.Label("Press action button to change team\n");
			GUILayout.Label("Connect controllers\nor press 1 and 2 to add keyboard players.");
		}
		else
		{
			GUILayout.Label("Controller unplugged.");
			GUILayout.Label("Please reconnect.");
		}

		GUILayout.EndArea();

		float margin;
		// The lists rise as players join. With 6 players the top is 375 - 250 * 0.5 = 250 pixels,
		// and with 12 it reaches 125.
		margin = playerListMarginVertMax - playerListMarginVertOffset*(GetPlayers() / maxPlayers);

		GUILayout.BeginArea(new Rect(playerListMarginHoriz, margin, playerListWidth, Screen.height));
		GUI.skin.label.normal.textColor = Types.COLOR_GREEN;
		GUI.skin.toggle.normal.textColor = Types.COLOR_GREEN;
		GUILayout.Label("GREEN TEAM", skin.toggle);
		GUI.skin.label.normal.textColor += playerNameOffsetColor;
		PrintPlayerList(Team.GREEN);
		GUI.skin.toggle.normal.textColor = defaultColor;
		GUI.skin.label.normal.textColor = defaultColor;
		GUILayout.EndArea();
		GUILayout.BeginArea(new Rect(Screen.width - playerListMarginHoriz - playerListWidth, margin, playerListWidth, Screen.height));
		GUI.skin.label.normal.textColor = Types.COLOR_RED;
		GUI.skin.toggle.normal.textColor = Types.COLOR_RED;
		GUILayout.Label("RED TEAM", skin.toggle);
		GUI.skin.label.normal.textColor += playerNameOffsetColor;
		PrintPlayerList(Team.RED);
		GUI.skin.toggle.normal.textColor = defaultColor;
		GUI.skin.label.normal.textColor = defaultColor;
		GUILayout.EndArea();

		// Credits sit in a strip of fixed height at the bottom of the screen, and each button
		// opens a web page.
		GUILayout.BeginArea(new Rect(creditMarginHoriz, Screen.height - creditMarginVert, Screen.width - creditMarginHoriz*2, creditMarginVert));
		GUILayout.Label("A loving homage by Sam Reed       Music by Alex Stone\n" +
			"Thanks and apologies to Lee Hart");
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Samreed.example"))
		{
			Application.OpenURL("http://www.samreed.example");
		}
		if (GUILayout.Button("The Original Hokra"))
		{
			Application.OpenURL("http://www.leehart.example");
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}
