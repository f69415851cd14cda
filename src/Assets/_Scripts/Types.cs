/*
 * Shared constants: team colours, the play area rectangle that Mover clamps to, input name parts,
 * keyboard player numbers and scene names, plus a helper that swaps teams.
 */
using UnityEngine;

public enum Team
{
	GREEN,
	RED,
	NONE
};

public static class Types {

	public static Color COLOR_GREEN = new Color(0.35f, 1f, 0f);
	public static Color COLOR_RED = new Color(1f, 0f, 0.35f);
	/// <summary>
	/// Starts at (-1.52, -0.9) and is 3.04 by 1.8 in size, so the area is centred on the origin.
	/// </summary>
	public static Rect bounds = new Rect(-1.52f, -0.9f, 3.04f, 1.8f);

	public const string HORIZ_AXIS_STR = "Horizontal";
	public const string VERT_AXIS_STR = "Vertical";
	public const string ACT_BUTTON_STR = "Action";
	public const string START_BUTTON = "Start";
	public const string KB1_SUFFIX = "KB1";
	public const string KB2_SUFFIX = "KB2";
	public const int KB1_NUMBER = 11;
	public const int KB2_NUMBER = 12;

	public const string PLAY_SCENE = "PlayScene";
	public const string MENU_SCENE = "MenuScene";

	/// <summary>
	/// NONE also maps to GREEN, since only GREEN is turned into RED.
	/// </summary>
	public static Team GetOpposingTeam(Team team)
	{
		if (team == Team.GREEN)
			return Team.RED;
		else
			return Team.GREEN;
	}
}
