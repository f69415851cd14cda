// Each test starts the host on a clean state and drives the scripts with input lines, frame by frame.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for both test classes below; xUnit builds a new instance for each test, so this constructor
/// runs before every test.
/// </summary>
public class Game
{
	protected StringWriter output = new StringWriter();

	public Game()
	{
		// These statics outlive a test, so each one is reset here; tests may share them only
		// because the assembly disables parallel test runs.
		DataStore.keyboardPlayer1 = DataStore.keyboardPlayer2 = false;
		DataStore.keyboardTeam1 = DataStore.keyboardTeam2 = Team.NONE;
		DataStore.joystickPlayers = 0;
		DataStore.joystickTeams.Clear();
		ScoreManager.greenBricks = ScoreManager.redBricks = 0;
		Time.timeScale = 1f;
		Input.axes.Clear();
		Input.joystickNames = new string[0];
		UnityPlayer.quit = false;
		// Output is redirected before Host.Start so that lines printed while starting also land in
		// the writer.
		Console.SetOut(output);
		Host.Start();
	}

	/// <summary>
	/// Each string is the input for one Host.Frame call, and an empty string runs a frame with no
	/// input.
	/// </summary>
	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Frame(line);
	}

	protected static void Wait(float seconds)
	{
		// Counts up in steps of Host.frameLength, so it runs about seconds / frameLength empty
		// frames; rounding can add one.
		for (float t = 0f; t < seconds; t += Host.frameLength)
			Host.Frame("");
	}

	// WASD+V joins green, ARROWS+" red.
	protected static void Match()
	{
		Run("Alpha1", "Alpha2", "Start", "");
	}

	protected static T[] All<T>()
	{
		// Keeps UnityPlayer.scene order and drops objects without a T.
		return UnityPlayer.scene.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	protected static Player Number(int playerNumber)
	{
		// Single throws unless exactly one player has this number.
		return All<Player>().Single(p => p.playerNumber == playerNumber);
	}

	protected static Brick[] Wall(Team team)
	{
		return All<Brick>().Where(b => b.GetComponent<TeamAffiliation>().team == team).ToArray();
	}

	protected static void Hit(Brick brick)
	{
		Ball ball = All<Ball>()[0];
		ball.rigidbody.velocity = new Vector3(0f, 0f, 0f);
		ball.transform.position = brick.transform.position;
		Run("");
	}

	protected static string Text(string name)
	{
		// Single throws unless exactly one scene object has this name.
		return UnityPlayer.scene.Single(o => o.name == name).GetComponent<TextMesh>().text;
	}

	protected static bool InScene<T>()
	{
		return UnityEngine.Object.FindObjectOfType(typeof(T)) != null;
	}
}
