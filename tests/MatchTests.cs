/*
 * Plays whole matches through the host: players join from the menu, then the tests run, dribble,
 * kick, tackle and break bricks by feeding axis and button inputs, and check positions,
 * velocities, scene contents, score texts and console sound lines. Most tests start from Match,
 * which puts one keyboard player on each team; the others add controllers with "joysticks=n".
 * Expected values follow from the number of frames or seconds each test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : Game
{
	[Fact]
	public void JoinedPlayersAppearAtTheirPlacesInTheirColours()
	{
		// Two keyboard players and two controllers join, and the controllers take player numbers 1
		// and 2.
		Run("Alpha1", "Alpha2", "joysticks=2", "Start", "");
		Player second = Number(Types.KB1_NUMBER);
		Assert.Equal(new Vector3(-0.6f, 0.25f, 0f), Number(1).transform.position);
		Assert.Equal(new Vector3(-0.6f, -0.25f, 0f), second.transform.position);
		Assert.Equal(new Vector3(0.6f, -0.25f, 0f), Number(Types.KB2_NUMBER).transform.position);
		// The KB1 sprite is green with 0.4 added to red and blue, while its trail keeps plain
		// green.
		Assert.Equal(Types.COLOR_GREEN + new Color(0.4f, 0f, 0.4f, 1f), second.GetComponent<tk2dSprite>().color);
		Assert.Equal(Types.COLOR_GREEN, second.GetComponent<TrailRenderer>().material.color);
		Assert.Equal(Types.COLOR_RED, Number(2).GetComponent<TrailRenderer>().material.color);
	}

	[Fact]
	public void BricksOfBothWallsAreCounted()
	{
		Match();
		// The scores are read one frame after the match starts, with 16 bricks counted on each
		// wall.
		Run("");
		Assert.Contains("GreenScore: 16\nRedScore: 16", output.ToString());
	}

	[Fact]
	public void PlayerRunsDiagonallyAndStopsAtTheBounds()
	{
		Match();
		Run("HorizontalKB1=-1,VerticalKB1=-1");
		Wait(0.2f);
		Vector3 position = Number(Types.KB1_NUMBER).transform.position;
		// From (-0.6, 0), after travelling d on each axis x is -0.6 - d and y is +d, because a
		// vertical value of -1 moves up; equal steps on both axes therefore give y == -0.6 - x.
		Assert.Equal(-0.6f - position.x, position.y, 3);
		Wait(3f);
		// After 3 s the player is held 0.05 inside the top-left corner of Types.bounds.
		Assert.Equal(new Vector3(Types.bounds.xMin + 0.05f, Types.bounds.yMax - 0.05f, 0f), Number(Types.KB1_NUMBER).transform.position);
	}

	[Fact]
	public void PlayerWhoRunsIntoTheBallDribblesAndKicksItTheWayHeRuns()
	{
		Match();
		Ball ball = All<Ball>()[0];
		Run("HorizontalKB1=1");
		Wait(1.2f);
		Assert.Same(Number(Types.KB1_NUMBER), ball.dribbler);
		// While dribbling, the ball stays within 0.011 of the player.
		Assert.InRange((Number(Types.KB1_NUMBER).transform.position - ball.transform.position).magnitude, 0f, 0.011f);
		Run("VerticalKB1=-1,ActionKB1");
		Assert.Null(ball.dribbler);
		// Horizontal is still 1 and vertical is now -1, so the kick goes along a 45° diagonal at
		// speed 2.5: each component is 2.5·cos(π/4) ≈ 1.768.
		Assert.Equal(2.5f * Mathf.Cos(Mathf.PI / 4f), ball.rigidbody.velocity.x, 3);
		Assert.Equal(2.5f * Mathf.Cos(Mathf.PI / 4f), ball.rigidbody.velocity.y, 3);
		Assert.Contains("sound: bounce", output.ToString());
	}

	[Fact]
	public void SprintingPlayerTacklesAnOpponentAndStealsTheBall()
	{
		Match();
		Player green = Number(Types.KB1_NUMBER), red = Number(Types.KB2_NUMBER);
		Ball ball = All<Ball>()[0];
		ball.transform.position = red.transform.position;
		// One frame with the ball on the red player makes him the dribbler.
		Run("");
		Assert.Same(red, ball.dribbler);
		green.transform.position = new Vector3(0.45f, 0f, 0f);
		// Green starts 0.15 left of red, which is at x 0.6; four frames of sprinting right end in
		// a tackle that pushes red to x 0.65 and hands the ball to green.
		Run("HorizontalKB1=1,ActionKB1", "", "", "");
		Assert.Contains("sound: tackle", output.ToString());
		Assert.Equal(0.65f, red.transform.position.x, 3);
		Assert.Same(green, ball.dribbler);
		// Only the red channel of the burst colour is compared.
		Assert.Equal(Types.COLOR_RED.r, All<ParticleSystem>().Single().startColor.r);
	}

	[Fact]
	public void BallBreaksABrickOfEitherWallAndADribblerLosesIt()
	{
		Match();
		Player green = Number(Types.KB1_NUMBER);
		Ball ball = All<Ball>()[0];
		Brick red = Wall(Team.RED)[0];
		green.transform.position = ball.transform.position = red.transform.position + new Vector3(-0.15f, 0f, 0f);
		// Green and the ball start 0.15 left of a red brick; running right for 0.2 s breaks it,
		// the red score drops from 16 to 15, and the ball is cut loose from both sides of the
		// dribble link.
		Run("HorizontalKB1=1");
		Wait(0.2f);
		Assert.DoesNotContain(red.gameObject, UnityPlayer.scene);
		Assert.Equal("15", Text("RedScore"));
		Assert.Null(ball.dribbler);
		Assert.Null(green.heldBall);
		// A bare ball breaks the green wall too, so bricks break no matter which team's wall they
		// are in.
		Hit(Wall(Team.GREEN)[0]);
		Run("");
		Assert.Equal("15", Text("GreenScore"));
	}

	[Fact]
	public void GreenWinsWhenTheRedWallIsGoneAndTheMenuIsBackFiveSecondsLater()
	{
		Match();
		foreach (Brick brick in Wall(Team.RED))
			Hit(brick);
		Run("");
		Assert.Equal("Green\nWins", Text("Alert"));
		// The win alert stays up with the match scene until somewhere between 4.9 and 5.1 s, and
		// then the menu is back with the brick counters reset.
		Wait(4.9f);
		Assert.True(InScene<ScoreManager>());
		Wait(0.2f);
		Assert.True(InScene<MenuManager>());
		Assert.Equal(0, ScoreManager.greenBricks);
	}

	[Fact]
	public void RedWinsWhenTheGreenWallIsGoneAndEscapeGoesBackAtOnce()
	{
		Match();
		foreach (Brick brick in Wall(Team.GREEN))
			Hit(brick);
		Run("");
		Assert.Equal("Red\nWins", Text("Alert"));
		Run("Escape");
		Assert.True(InScene<MenuManager>());
		Assert.Equal(0, ScoreManager.redBricks);
	}

	[Fact]
	public void UnpluggedControllerPausesTheMatchUntilItIsBack()
	{
		// Only two controllers play; the frame after Start, one is unplugged.
		Run("joysticks=2", "Start", "", "joysticks=1");
		Assert.Equal("Controller Disconnected.\nConnect 2 Controllers", Text("Alert"));
		float x = Number(1).transform.position.x;
		// While the alert is up, two frames of full stick leave x unchanged.
		Run("Horizontal1=1", "");
		Assert.Equal(x, Number(1).transform.position.x);
		// Two frames after the controller is back, the alert is empty and the held stick moves
		// player 1 again.
		Run("joysticks=2", "", "");
		Assert.Equal("", Text("Alert"));
		Assert.True(Number(1).transform.position.x > x);
	}

	[Fact]
	public void ParticleBurstRemovesItselfAfterItsDuration()
	{
		Match();
		Hit(Wall(Team.RED)[0]);
		ParticleSystem burst = All<ParticleSystem>().Single();
		// The burst's start colour has alpha 0.5; it is still in the scene at 0.9 s and gone by
		// 1.1 s.
		Assert.Equal(0.5f, burst.startColor.a);
		Wait(0.9f);
		Assert.Contains(burst.gameObject, UnityPlayer.scene);
		Wait(0.2f);
		Assert.Empty(All<ParticleSystem>());
	}

	[Fact]
	public void MoverStopsAtEachEdgeOfTheField()
	{
		Match();
		Mover mover = Number(Types.KB1_NUMBER).GetComponent<Mover>();
		// Move is called directly, without a frame, and an offset of 9 on each axis is clamped to
		// 0.05 inside the corner it heads for.
		mover.Move(new Vector2(-9f, -9f));
		Assert.Equal(new Vector3(Types.bounds.xMin + 0.05f, Types.bounds.yMin + 0.05f, 0f), mover.transform.position);
		mover.Move(new Vector2(9f, 9f));
		Assert.Equal(new Vector3(Types.bounds.xMax - 0.05f, Types.bounds.yMax - 0.05f, 0f), mover.transform.position);
	}

	[Fact]
	public void StickDirectionsTurnIntoTheNearestOfEight()
	{
		Match();
		Transform green = Number(Types.KB1_NUMBER).transform;
		// (0.9, 0.3) points about 18° off horizontal, so it becomes straight right and y stays 0;
		// (0.6, -0.5) is about 40° off, so it becomes a diagonal with equal x and y steps, upward
		// because of the inverted vertical axis.
		Run("HorizontalKB1=0.9,VerticalKB1=0.3");
		Assert.Equal(0f, green.position.y);
		Vector3 before = green.position;
		Run("HorizontalKB1=0.6,VerticalKB1=-0.5");
		Assert.True(green.position.y > before.y);
		Assert.Equal(green.position.x - before.x, green.position.y - before.y, 5);
	}

	[Fact]
	public void NeitherATeammateNorAWalkingOpponentTackles()
	{
		Run("Alpha1", "joysticks=1", "Alpha2", "Start", "");
		Player first = Number(Types.KB1_NUMBER), teammate = Number(Types.KB2_NUMBER), opponent = Number(1);
		// The teammate stands 0.1 above KB1, which sprints up into him for four frames and leaves
		// him where he was.
		teammate.transform.position = new Vector3(-0.6f, 0.1f, 0f);
		Run("VerticalKB1=1,ActionKB1", "", "", "", "VerticalKB1=0");
		Assert.Equal(new Vector3(-0.6f, 0.1f, 0f), teammate.transform.position);
		// The opponent starts 0.15 to the right and walks left into KB1 for 0.2 s without pressing
		// Action, and no tackle sound is printed.
		opponent.transform.position = first.transform.position + new Vector3(0.15f, 0f, 0f);
		Run("Horizontal1=-1");
		Wait(0.2f);
		Assert.DoesNotContain("sound: tackle", output.ToString());
	}

	[Fact]
	public void DroppedBallIsNotTakenBackByItsDribblerWithinAFifthOfASecond()
	{
		Match();
		Player green = Number(Types.KB1_NUMBER);
		Ball ball = All<Ball>()[0];
		ball.transform.position = green.transform.position;
		// Green picks up the ball and releases it with Action; a frame later, a ball stopped on
		// him is not taken back.
		Run("HorizontalKB1=1", "ActionKB1", "", "", "HorizontalKB1=0");
		ball.rigidbody.velocity = new Vector3(0f, 0f, 0f);
		ball.transform.position = green.transform.position;
		Run("");
		Assert.Null(ball.dribbler);
		ball.transform.position = new Vector3(0f, 0.5f, 0f);
		// After 0.2 s away from him, the ball is dribbled again as soon as it touches him.
		Wait(0.2f);
		ball.transform.position = green.transform.position;
		Run("");
		Assert.Same(green, ball.dribbler);
	}
}
