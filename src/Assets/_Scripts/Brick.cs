/*
 * Each brick adds itself to its team's static brick count in Start. When the ball hits it, the
 * brick takes itself off that count, makes any dribbler drop the ball, spawns particles in the
 * team colour and destroys itself. ScoreManager reads those counts to decide the winner.
 */
using UnityEngine;

public class Brick : MonoBehaviour {

	public ParticleSystem particlePrefab;
	private TeamAffiliation affil;
	private AudioManager audio;
	private float particleAlpha = 0.5f;

	// Use this for initialization
	void Start () {

		audio = (AudioManager)GameObject.FindObjectOfType(typeof(AudioManager));
		affil = GetComponent<TeamAffiliation>();
		if (affil == null)
		{
			Debug.LogError("Can't get team affiliation.");
		}

		if (affil.team == Team.GREEN)
			ScoreManager.greenBricks++;
		else if (affil.team == Team.RED)
			ScoreManager.redBricks++;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision)
	{
		Ball ball = collision.gameObject.GetComponent<Ball>();
		if (ball != null)
		{
			// A ball being dribbled when it hits a brick is released first, so the player loses
			// possession.
			if (ball.dribbler != null)
				ball.dribbler.MakeDropBall();

			if (affil != null)
			{
				if (affil.team == Team.GREEN)
					ScoreManager.greenBricks--;
				else if (affil.team == Team.RED)
					ScoreManager.redBricks--;
			}

			Explode();
		}
	}

	void Explode()
	{
		ParticleSystem spawnTemp = (ParticleSystem)ParticleSystem.Instantiate(particlePrefab, transform.position, Quaternion.identity);
		Color color = Color.white;
		if (affil.team == Team.GREEN)
			color = Types.COLOR_GREEN;
		else if (affil.team == Team.RED)
			color = Types.COLOR_RED;

		// Half alpha makes the burst see-through in the team colour; a brick on team NONE keeps
		// white.
		color.a = particleAlpha;
		spawnTemp.startColor = color;

		audio.PlayClip(audio.bounceClip);
		Destroy(this.gameObject);
	}
}
