/*
 * Reads one player's axes and action button and moves in eight snapped directions. On action it
 * either kicks a held ball or starts a short sprint. A sprint into an opponent pushes them and
 * steals their ball, and touching a loose ball takes it. Possession is the pair heldBall and the
 * ball's dribbler, set and cleared together; DropBall also blocks pickups for 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

	private const float speed = 0.5f;
	private const float sprintSpeed = 0.9f;
	private const float sprintLength = 0.18f;
	private const float kickSpeed = 2.5f;
	private const float pushDist = 0.05f;
	private const uint directions = 8;
	/// <summary>
	/// 45 degrees in radians, the width of each allowed direction.
	/// </summary>
	private const float angleRestriction = 2f * Mathf.PI / directions;

	public ParticleSystem tackleParticlePrefab;
	public int playerNumber;
	public int teamNumber;
	private string horiz;
	private string vert;
	private string action;
	[HideInInspector]
	public Ball heldBall;
	private bool canDribble;
	private Mover mover;
	private AudioManager audio;
	private Vector2 sprintDir = Vector2.zero;
	private float particleAlpha = 0.5f;

	// Use this for initialization
	void Start () {

		audio = (AudioManager)GameObject.FindObjectOfType(typeof(AudioManager));

		string suffix;
		// Keyboard players use numbers 11 and 12 and map to the KB1 and KB2 input names. Others
		// use their joystick number, so player 3 reads "Horizontal3".
		if (playerNumber == Types.KB1_NUMBER)
			suffix = Types.KB1_SUFFIX;
		else if (playerNumber == Types.KB2_NUMBER)
			suffix = Types.KB2_SUFFIX;
		else
			suffix = "" + playerNumber;

		horiz = Types.HORIZ_AXIS_STR + suffix;
		vert = Types.VERT_AXIS_STR + suffix;
		action = Types.ACT_BUTTON_STR + suffix;

		mover = GetComponent<Mover>();
		if (mover == null)
			Debug.LogError("Could not find Mover!");

		canDribble = true;
	}
	
	// Update is called once per frame
	void Update () {

		Vector2 moveVec = new Vector2(Input.GetAxis(horiz), -1f * Input.GetAxis(vert));
		float magnitude = moveVec.magnitude;

		// During a sprint the stick is ignored, and the player moves at sprintSpeed along the
		// locked direction.
		if (IsSprinting())
		{
			Vector2 deltaPos = sprintDir * sprintSpeed * Time.deltaTime;
			mover.Move(deltaPos);
		}
		else if (magnitude >= 0.01f) // player is trying to move
		{
			// move player
			float angle = Mathf.Atan2(moveVec.y, moveVec.x);
			// Rounds to the nearest multiple of 45 degrees. For example, 30 degrees gives 30/45 +
			// 0.5 = 1.17, which floors to 1, so 45 degrees.
			float newAngle = Mathf.Floor(angle/angleRestriction + 0.5f) * angleRestriction;
			Vector2 dir = new Vector2(Mathf.Cos(newAngle), Mathf.Sin(newAngle));

			if (Input.GetButtonDown(action) && !IsSprinting())
			{
				if (heldBall != null)
				{
					heldBall.Kick(dir * kickSpeed);
					StartCoroutine(DropBall());
				}
				else
				{
					StartCoroutine(Sprint(dir));
				}
			}

			if (!IsSprinting())
			{
				Vector2 deltaPos = dir * speed * magnitude * Time.deltaTime;
				mover.Move(deltaPos);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		Player player = other.gameObject.GetComponent<Player>();
		if (player != null)
		{
			// Only a sprinting player tackles, and only opponents. The push goes pushDist along
			// the sprint direction and still keeps inside Mover's bounds.
			if (player.GetTeam() != GetTeam() && IsSprinting())
			{
				Mover otherMover = player.GetComponent<Mover>();
				if (otherMover != null)
				{
					player.SpawnParticles();
					audio.PlayClip(audio.tackleClip);
					otherMover.Move(sprintDir * pushDist);
				}

				// The ball is saved first because DropBall clears the victim's heldBall at once,
				// before its first yield.
				if (canDribble && player.heldBall != null)
				{
					Ball stolenBall = player.heldBall;
					StartCoroutine(player.DropBall());
					heldBall = stolenBall;
					heldBall.dribbler = this;
				}
			}
		}

		Ball ball = other.GetComponent<Ball>();
		if (ball != null)
		{
			// A ball someone is already dribbling is ignored here, so the only way to take it is a
			// tackle.
			if (ball.dribbler == null && canDribble)
			{
				heldBall = ball;
				ball.dribbler = this;
			}
		}
	}

	IEnumerator Sprint(Vector2 dir)
	{
		sprintDir = dir;
		yield return new WaitForSeconds(sprintLength);
		sprintDir = Vector2.zero;
	}

	bool IsSprinting()
	{
		return sprintDir != Vector2.zero;
	}

	public void MakeDropBall()
	{
		StartCoroutine(DropBall());
	}

	IEnumerator DropBall()
	{
		// Callers reach this with a ball held: Update and the tackle code check heldBall, and
		// Brick calls MakeDropBall on the ball's dribbler.
		heldBall.dribbler = null;
		heldBall = null;
		canDribble = false;
		yield return new WaitForSeconds(0.2f);
		canDribble = true;
	}

	public Team GetTeam()
	{
		TeamAffiliation affil = GetComponent<TeamAffiliation>();
		if (affil != null)
		{
			return affil.team;
		}
		else
		{
			Debug.LogError("Can't get team affiliation.");
			// Falls back to GREEN when the component is missing, so such a player counts as green
			// in team checks.
			return Team.GREEN;
		}
	}

	public void SpawnParticles()
	{
		TeamAffiliation affil = GetComponent<TeamAffiliation>();
		ParticleSystem spawnTemp = (ParticleSystem)ParticleSystem.Instantiate(tackleParticlePrefab, transform.position, Quaternion.identity);
		Color color = Color.white;
		if (affil.team == Team.GREEN)
			color = Types.COLOR_GREEN;
		else if (affil.team == Team.RED)
			color = Types.COLOR_RED;

		color.a = particleAlpha;
		spawnTemp.startColor = color;
	}
}
