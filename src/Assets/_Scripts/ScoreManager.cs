/*
 * Keeps each team's brick count in static fields and pauses play while a joystick is missing. When
 * a team has no bricks left, it shows the winner and returns to the menu five seconds later.
 */
using UnityEngine;
using System.Collections;

public class ScoreManager : MonoBehaviour {

	public static int greenBricks = 0;
	public static int redBricks = 0;
	private TextMesh alertText;
	private bool gameEnding;

	// Use this for initialization
	void Start () {

		alertText = GetComponent<TextMesh>();
		if (alertText == null)
			Debug.LogError("Can't get TextMesh");

		gameEnding = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!gameEnding)
		{
			if (Input.GetJoystickNames().Length < DataStore.joystickPlayers)
			{
				Time.timeScale = 0f;
				alertText.text = "Controller Disconnected.\nConnect " + DataStore.joystickPlayers + " Controllers";
			}
			else
			{
				Time.timeScale = 1f;
				alertText.text = "";
			}

			// A team reaching zero loses. gameEnding stops this block, so EndGame starts only once
			// and the win text is not overwritten.
			if (greenBricks == 0)
			{
				alertText.text = "Red\nWins";
				StartCoroutine(EndGame());
			}
			else if (redBricks == 0)
			{
				alertText.text = "Green\nWins";
				StartCoroutine(EndGame());
			}
		}

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			GoToMenu();
		}
	}

	IEnumerator EndGame()
	{
		gameEnding = true;
		yield return new WaitForSeconds(5f);
		GoToMenu();
	}

	void GoToMenu()
	{
		// The counts are static, so they are zeroed before the menu loads and the next game's
		// bricks count up from zero.
		greenBricks = 0;
		redBricks = 0;
		Application.LoadLevel(Types.MENU_SCENE);
	}
}
