/*
 * Drives the menu scene: keys 1 and 2 toggle keyboard players, "joysticks=n" plugs in or unplugs
 * controllers, Action buttons switch teams, and Start loads the match only when a start is
 * allowed. Assertions read DataStore, the text in GUILayout.drawn, console lines for sounds and
 * opened addresses, and which manager is in the scene. The last two tests call DataStore and Types
 * directly without running any frames.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void KeysOneAndTwoAddKeyboardPlayersToTheSmallerTeamAndTakeThemOut()
	{
		// With both teams empty KB1 joins green, and KB2 then joins red as the smaller team, so
		// its label is drawn after the red heading.
		Run("Alpha1", "Alpha2");
		Assert.Equal(Team.GREEN, DataStore.keyboardTeam1);
		Assert.Equal(Team.RED, DataStore.keyboardTeam2);
		Assert.True(GUILayout.drawn.IndexOf("ARROWS+\"") > GUILayout.drawn.IndexOf("RED TEAM"));
		Run("Alpha1");
		Assert.Equal(Team.NONE, DataStore.keyboardTeam1);
		Assert.DoesNotContain("WASD+V", GUILayout.drawn);
	}

	[Fact]
	public void ConnectedControllersJoinTheSmallerTeamAndAnUnpluggedOneIsShown()
	{
		// KB1 is already on green, so the first controller joins red; with the teams level again,
		// the second joins green.
		Run("Alpha1", "joysticks=2");
		Assert.Equal(new[] { Team.RED, Team.GREEN }, DataStore.joystickTeams);
		Assert.Contains("Joystick 2", GUILayout.drawn);
		Run("joysticks=1");
		Assert.Contains("Controller unplugged.", GUILayout.drawn);
	}

	[Fact]
	public void ActionButtonMovesThatPlayerToTheOtherTeam()
	{
		// After both have joined, one Action press each swaps them, leaving the controller on
		// green and KB2 on red.
		Run("Alpha2,joysticks=1", "Action1,ActionKB2");
		Assert.Equal(Team.GREEN, DataStore.joystickTeams[0]);
		Assert.Equal(Team.RED, DataStore.keyboardTeam2);
	}

	[Fact]
	public void StartLoadsTheMatchOnlyWithAPlayerOnEachTeam()
	{
		Run("Alpha1", "Start");
		// With one player, Start plays the brick sound and the match does not load.
		Assert.Contains("sound: brick", output.ToString());
		Assert.False(InScene<ScoreManager>());
		Run("Alpha2", "Start");
		Assert.True(InScene<ScoreManager>());
	}

	[Fact]
	public void StartIsRefusedWhileAControllerIsMissing()
	{
		// Unplugging in the same frame as Start is enough to refuse it.
		Run("joysticks=2", "joysticks=1,Start");
		Assert.Contains("sound: brick", output.ToString());
		Assert.False(InScene<ScoreManager>());
	}

	[Fact]
	public void HelpAndCreditsShowAndTheirButtonsOpenTheAddresses()
	{
		// Buttons are pressed by their label text.
		Run("Samreed.example", "The Original Hokra");
		Assert.Contains("Left stick to run, A to tackle and shoot", GUILayout.drawn);
		Assert.Contains("A loving homage by Sam Reed       Music by Alex Stone\nThanks and apologies to Lee Hart", GUILayout.drawn);
		Assert.Contains("open: http://www.samreed.example", output.ToString());
		Assert.Contains("open: http://www.leehart.example", output.ToString());
	}

	[Fact]
	public void EscapeQuits()
	{
		// Main takes its input lines from the console, and Escape ends the run before Alpha1 can
		// add a keyboard player.
		Console.SetIn(new StringReader("Escape\nAlpha1\n"));
		Host.Main();
		Assert.True(UnityPlayer.quit);
		Assert.False(DataStore.keyboardPlayer1);
	}

	[Fact]
	public void MusicPlaysTheIntroThenTheLoopAndEffectsInWholeSemitones()
	{
		Run("Alpha1");
		Assert.Contains("sound: intro", output.ToString());
		Assert.DoesNotContain("sound: loop", output.ToString());
		// The pitch should be the semitone ratio raised to a whole power n, so log(pitch) /
		// log(ratio) gives n; for example a pitch of about 1.1225 gives 2.
		double semitones = Math.Log(All<AudioManager>()[0].sfxSource.pitch) / Math.Log(1.05946);
		Assert.Equal(Math.Round(semitones), semitones, 3);
		Assert.InRange(semitones, -0.001, 11.001);
		// The loop has started by 2.1 s.
		Wait(2.1f);
		Assert.Contains("sound: loop", output.ToString());
	}

	[Fact]
	public void TeamPlayersCountControllersAndKeyboardPlayersStillIn()
	{
		DataStore.joystickTeams.AddRange(new[] { Team.GREEN, Team.RED, Team.GREEN });
		DataStore.keyboardPlayer1 = true;
		DataStore.keyboardTeam1 = Team.GREEN;
		DataStore.keyboardTeam2 = Team.GREEN;
		// Keyboard player 2 is on green but not joined, so green counts two controllers plus KB1,
		// which makes 3, and red counts its one controller.
		Assert.Equal(3, DataStore.GetTeamPlayers(Team.GREEN));
		Assert.Equal(1, DataStore.GetTeamPlayers(Team.RED));
	}

	[Fact]
	public void OpposingTeamOfGreenIsRedAndOfAnyOtherGreen()
	{
		Assert.Equal(Team.RED, Types.GetOpposingTeam(Team.GREEN));
		Assert.Equal(Team.GREEN, Types.GetOpposingTeam(Team.RED));
		// NONE also maps to green.
		Assert.Equal(Team.GREEN, Types.GetOpposingTeam(Team.NONE));
	}
}
