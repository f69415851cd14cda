/*
 * Builds both teams for the play scene from DataStore. Each team is placed in columns of up to
 * three on its own half, with green mirrored to the left. The spawner component then removes
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSpawn : MonoBehaviour {

	public const float CENTER_X_OFFSET = 0.6f;
	public const float FAR_X_OFFSET = 1.0f;
	public const float MAX_Y_OFFSET = 0.5f;
	public const int PLAYERS_PER_COL = 3;
	public Player playerPrefab;

	// Use this for initialization
	void Start () {
	
		if (playerPrefab == null)
		{
			Debug.LogWarning("Player prefab null.");
		}

		GenerateTeam(Team.GREEN);
		GenerateTeam(Team.RED);

		Debug.Log("Start");
		Destroy(this);
	}

	void GenerateTeam(Team team)
	{
		int teamPlayers = DataStore.GetTeamPlayers(team);
		// For example, 2 players give 1 column and 4 give 2.
		int numCols = 1 + teamPlayers/PLAYERS_PER_COL;

		float xOffset = 0f;
		if (numCols > 1)
			xOffset = (FAR_X_OFFSET - CENTER_X_OFFSET)/ (numCols-1);

		List<int> playerList = new List<int>();
		for (int i = 0; i < DataStore.joystickTeams.Count; i++)
		{
			if (DataStore.joystickTeams[i] == team)
				playerList.Add(i+1);
		}
			
		if (DataStore.keyboardTeam1 == team)
			playerList.Add(Types.KB1_NUMBER);
		if (DataStore.keyboardTeam2 == team)
			playerList.Add(Types.KB2_NUMBER);

		for (int i = 0; i < playerList.Count; i++)
		{
			int currCol = i/PLAYERS_PER_COL;
			int currRow = i%PLAYERS_PER_COL;

			// Columns step outward from 0.6 toward 1.0. With 3 columns the step is 0.2, giving x
			// of 0.6, 0.8 and 1.0 before green is mirrored.
			float x = CENTER_X_OFFSET + currCol*xOffset;
			int playersInCol = 0;
			if (currCol + 1 < numCols || teamPlayers % PLAYERS_PER_COL == 0)
				playersInCol = PLAYERS_PER_COL;
			else
				playersInCol = teamPlayers % PLAYERS_PER_COL;
			float yOffset = MAX_Y_OFFSET;
			float offsetDown = 0f;
			// Rows are 0.5 apart going down from y 0.5. A column with an even count is shifted
			// down half a gap, so two players sit at 0.25 and -0.25, and a lone player is placed
			// at 0.
			if (playersInCol % 2 == 0)
				offsetDown = yOffset / 2f;

			float y = MAX_Y_OFFSET - yOffset*currRow - offsetDown;
			if (playersInCol == 1)
				y = 0f;

			if (team == Team.GREEN)
				x *= -1f;

			Player playerTemp = (Player)Player.Instantiate(playerPrefab, new Vector3(x, y, 0), Quaternion.identity);
			playerTemp.playerNumber = playerList[i];
			// Set right after Instantiate and before the new object's Start, so TeamAffiliation
			// can tint by this index within the team.
			playerTemp.teamNumber = i;
			playerTemp.GetComponent<TeamAffiliation>().team = team;
		}
	}
}
