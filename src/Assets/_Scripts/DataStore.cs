/*
 * Keeps the lobby choices in static fields so they carry into the play scene: which keyboard
 * players are on, their teams, and one team entry per joystick.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DataStore {

	public static bool keyboardPlayer1 = false;
	public static bool keyboardPlayer2 = false;
	public static Team keyboardTeam1 = Team.NONE;
	public static Team keyboardTeam2 = Team.NONE;
	public static int joystickPlayers = 0;
	public static List<Team> joystickTeams = new List<Team>();

	/// <summary>
	/// Disabled keyboard players are skipped even if their team field matches.
	/// </summary>
	public static int GetTeamPlayers(Team testTeam)
	{
		int teamPlayers = 0;
		foreach (Team team in DataStore.joystickTeams)
		{
			if (team == testTeam)
				teamPlayers++;
		}

		if (DataStore.keyboardPlayer1 && DataStore.keyboardTeam1 == testTeam)
			teamPlayers++;
		if (DataStore.keyboardPlayer2 && DataStore.keyboardTeam2 == testTeam)
			teamPlayers++;

		return teamPlayers;
	}
}
