/*
 * Colours the object's sprite and any trail with its team colour. Players also get a tint based on
 * their index within the team, so teammates can be told apart.
 */
using UnityEngine;

public class TeamAffiliation : MonoBehaviour {

	public Team team;

	// Use this for initialization
	void Start () {
	
		// Runs in Start, so the team and teamNumber the spawners set right after Instantiate are
		// already in place.
		UpdateColor();
	}

	public void UpdateColor()
	{
		tk2dSprite spriteComponent = GetComponent<tk2dSprite>();
		if (spriteComponent != null)
		{
			if (team == Team.GREEN)
				spriteComponent.color = Types.COLOR_GREEN;
			else if (team == Team.RED)
				spriteComponent.color = Types.COLOR_RED;

			Player player = GetComponent<Player>();
			if (player != null)
			{
				Color addColor;
				// Indexes 1 to 10 each get their own offset; index 0 and anything above 10 add
				// black, which leaves red, green and blue unchanged. For example, a red player at
				// index 1 becomes (1.4, 0, 0.75).
				switch (player.teamNumber)
				{
				case 1:
					addColor = new Color(0.4f, 0, 0.4f, 1);
					break;
				case 2:
					addColor = new Color(0, 0.4f, 0.4f, 1);
					break;
				case 3:
					addColor = new Color(-0.3f, 0, -0.3f, 1);
					break;
				case 4:
					addColor = new Color(0, -0.3f, -0.3f, 1);
					break;
				case 5:
					addColor = new Color(0.2f, 0f, 0.2f, 1f);
					break;
				case 6:
					addColor = new Color(0f, 0.2f, 0.2f, 1f);
					break;
				case 7:
					addColor = new Color(-0.2f, 0f, -0.2f, 1f);
					break;
				case 8:
					addColor = new Color(0f, -0.2f, -0.2f, 1f);
					break;
				case 9:
					addColor = new Color(0.1f, 0f, 0.1f, 1f);
					break;
				case 10:
					addColor = new Color(0f, 0.1f, 0.1f, 1f);
					break;
				default:
					addColor = Color.black;
					break;
				}

				spriteComponent.color += addColor;
			}
		}
		else
		{
			Debug.LogError("Can't find sprite!");
		}

		TrailRenderer trailRenderer = GetComponent<TrailRenderer>();
		if (trailRenderer != null)
		{
			if (team == Team.GREEN)
				trailRenderer.material.color = Types.COLOR_GREEN;
			else if (team == Team.RED)
				trailRenderer.material.color = Types.COLOR_RED;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
