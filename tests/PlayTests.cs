/*
 * Plays the AI side of a match by placing slots and the quaffle directly and stepping time with
 * run commands. The results are read from main.index, the score texts and the ball's velocity.
 * main.index names the slot holding the quaffle and is -1 while the ball is loose. kickOff starts
 * the match, lets the opening flights end and then parks everyone far off, so each test can bring
 * in only the players it needs. The tests cover snitch catches, chasing a loose ball, tackles,
 * keepers, pass chains, shots at a hoop and the pass target shown to the local player.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
	static Transform slot(int i)
	{
		return main.players[i].getTransform();
	}

	/// <summary>
	/// Moves a slot and returns its transform, so a test can place a player and keep a handle to it
	/// in one step.
	/// </summary>
	static Transform at(int i, float x, float y, float z)
	{
		slot(i).position = new Vector3(x, y, z);
		return slot(i);
	}

	/// <summary>
	/// Velocity is zeroed before the move so the ball rests at the new place instead of keeping its
	/// old flight.
	/// </summary>
	static Rigidbody quaffle(Vector3 place)
	{
		Rigidbody ball = GameObject.Find("quaffle").GetComponent<Rigidbody>();
		ball.velocity = Vector3.zero;
		ball.transform.position = place;
		return ball;
	}

	static string score(int team)
	{
		return get<Text>("Team " + team + " Score").text;
	}

	/// <summary>
	/// Lines up all eleven slots 40 apart on x at height 290 and z -400, so slot 0 sits at x -200,
	/// slot 5 at 0 and slot 10 at 200.
	/// </summary>
	static void park()
	{
		for (int i = 0; i < 11; i++) {
			at(i, 40 * i - 200, 290, -400);
		}
	}

	// Chasers 2, 5, 6 and 7 end their opening flight on their start spots; then all are parked far off.
	static Rigidbody kickOff()
	{
		main.start = true;
		Rigidbody ball = quaffle(new Vector3(-300, 290, 40));
		at(2, -86.5f, 285.6f, 47.8f);
		at(5, -86.5f, 285.6f, 47.8f);
		at(6, 8, 293.6f, 38.8f);
		at(7, 8, 293.6f, 38.8f);
		run("wait 0.1");
		park();
		return ball;
	}

	[Fact]
	public void asSeekerTheLocalPlayerCatchesTheSnitchForTeamOneAndTheRivalSeekerForTeamTwo()
	{
		play(true);
		run("look Seeker", "tap");
		startMatch(true);
		// The user keeps looking at the snitch and holds the screen to boost.
		while (main.start && score(1) == "0") {
			run("look snitch", "hold 0.5");
		}
		Assert.Equal("15", score(1));
		Assert.Equal("+15 points", get<Text>("GameStatus").text);
		// The rival score is read after the local catch, so the later check only needs a rise of
		// exactly 15.
		int rival = int.Parse(score(2));
		// Slot 8 is set on the snitch, and its catch must add 15 to team 2 while team 1 stays at
		// 15.
		slot(8).position = GameObject.Find("snitch").transform.position;
		run("wait 0.02");
		Assert.Equal("15", score(1));
		Assert.Equal(rival + 15, int.Parse(score(2)));
	}

	[Fact]
	public void asChaserOnlyTheOwnSeekerCatchesTheSnitchChasingItWhenItComesNear()
	{
		play(true);
		// With speed 0 the snitch stays wherever the test puts it.
		get<snitch>("snitch").speed = 0;
		// Out of the arena box the seeker stands still, so it cannot come upon the snitch too early.
		at(10, 20, 320, 200);
		main.start = true;
		run("wait 0.1");
		Transform snitch = GameObject.Find("snitch").transform;
		// Slot 3 touching the snitch must not score, because in the chaser role only the own
		// seeker catches.
		slot(3).position = snitch.position;
		run("wait 0.1");
		Assert.Equal("0", score(1));
		at(3, 30, 288, 40);
		seeker mine = get<seeker>("MySeeker");
		Animator reach = mine.GetComponent<Animator>();
		at(10, 20, 320, 80);
		// With slot 10 at z 80 and the snitch at z 60, twenty units apart, the seeker must still
		// fly at speed 15 without reaching.
		snitch.position = new Vector3(20, 320, 60);
		run("wait 0.1");
		Assert.False(reach.GetBool("Reach"));
		Assert.Equal(15, mine.speed);
		// Ten units in front of the seeker is near enough, so Reach turns on and speed rises to 20
		// until the catch resets both.
		snitch.position = mine.transform.position - new Vector3(0, 0, 10);
		run("wait 0.1");
		Assert.True(reach.GetBool("Reach"));
		Assert.Equal(20, mine.speed);
		Assert.True(until(() => score(1) == "15", 2));
		Assert.False(reach.GetBool("Reach"));
		Assert.Equal(15, mine.speed);
		Assert.False(get<Text>("GameStatus").enabled);
		Assert.Equal("0", score(2));
	}

	[Fact]
	public void aLooseBallIsChasedAndTakenByTheNearestTeammateOnly()
	{
		play(true);
		kickOff();
		Transform five = at(5, -60, 290, 40);
		at(7, 10, 290, 40);
		quaffle(new Vector3(-20, 290, 40));
		// most keeps the farthest x slot 5 reaches. The ball at -20 is 30 from slot 7 at x 10 but
		// 40 from slot 5 at -60, so slot 5 must stay below -50 while 7 takes it.
		float most = -100;
		Assert.True(until(() => { most = Math.Max(most, five.position.x); return main.index == 7; }, 3));
		Assert.True(most < -50, "the farther teammate came to x " + most);
	}

	[Fact]
	public void aRivalTacklesTheOwnCarrierButNoKeeperIsRobbed()
	{
		play(true);
		kickOff();
		Transform scorer = at(5, -40, 290, 40);
		// Index and held ball are set together so the two agree that slot 5 carries the ball.
		main.index = 5;
		main.players[5].setHeldBall(true);
		run("wait 0.02");
		slot(4).position = scorer.position;
		run("wait 0.1");
		Assert.Equal(4, main.index);
		Assert.False(scorer.Find("HeldQuaffle").gameObject.activeSelf);
		Assert.True(slot(4).Find("HeldQuaffle").gameObject.activeSelf);
		// Robbed, the scorer turns gradually again instead of snapping to face a hoop.
		scorer.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		run("wait 0.02");
		Assert.True(Vector3.Angle(scorer.forward, new Vector3(1, 0, 0)) < 20);
		// Slot 1 is a keeper: carrier 4 loses the ball to it, but slot 2 then touching the keeper
		// leaves the index at 1.
		Transform keeper = at(1, 50, 288, 40);
		slot(4).position = keeper.position;
		run("wait 0.1");
		Assert.Equal(1, main.index);
		slot(2).position = keeper.position;
		run("wait 0.1");
		Assert.Equal(1, main.index);
	}

	[Fact]
	public void aKeeperHoldsItsPlaceWhileTheBallIsLoose()
	{
		play(true);
		kickOff();
		quaffle(new Vector3(-40, 290, 40));
		Transform keeper = at(1, 50, 290, 40);
		run("wait 1");
		Assert.Equal(-1, main.index);
		// The position is compared exactly, so any drift of the keeper during the second fails.
		Assert.True(keeper.position == new Vector3(50, 290, 40), "the keeper went to " + keeper.position);
	}

	[Fact]
	public void inTheKeeperRoleTheLocalPlayerIsNeverRobbed()
	{
		play(true);
		run("look Keeper", "tap");
		kickOff();
		// Index 3 is the local player, and in the keeper role slot 4's contact must leave the ball
		// with it.
		main.index = 3;
		slot(4).position = slot(3).position;
		run("wait 0.1");
		Assert.Equal(3, main.index);
	}

	/// <summary>
	/// Parks everyone, then puts the receiver 60 further on z than the carrier, at -40, 290, 100
	/// against -40, 290, 40, and hands over the ball. The carrier's movement must then point within
	/// 5 degrees of the receiver.
	/// </summary>
	static Transform carries(int from, int to)
	{
		park();
		Transform carrier = at(from, -40, 290, 40);
		at(to, -40, 290, 100);
		main.index = from;
		// A carrier already facing its receiver starts the throw on the first frame and keeps its old course for it.
		run("wait 0.02");
		Vector3 start = carrier.position;
		run("wait 0.1");
		Vector3 moved = carrier.position - start;
		Assert.True(Vector3.Angle(moved, slot(to).position - carrier.position) < 5, from + " did not fly to " + to);
		return carrier;
	}

	[Fact]
	public void carriersFlyToTheNextInTheirPassChainByRoleAndThrow()
	{
		play(true);
		Rigidbody ball = kickOff();
		// Rival carriers pass along 2, 4, 6, and own carriers go 9 to 5 and 7 to 3.
		carries(2, 4);
		carries(4, 6);
		carries(9, 5);
		carries(7, 3);
		// Once the local player takes the seeker role, slot 7 passes to 9 instead of 3. Its throw
		// must leave faster than 35 and close to 7's facing.
		run("look Seeker", "tap");
		Transform seven = carries(7, 9);
		Assert.True(until(() => main.index == -1, 3));
		Vector3 flight = ball.velocity;
		Assert.True(flight.magnitude > 35 && Vector3.Angle(flight, seven.forward) < 15, "thrown at " + flight);
	}

	/// <summary>
	/// Puts the scorer 60 on z past its spot, at the given x, and gives it the ball. It must end
	/// within 20 of the spot and throw within 1 degree of one of the hoops.
	/// </summary>
	static void shoots(Rigidbody ball, int type, float x, Vector3 spot, params Vector3[] hoops)
	{
		Transform scorer = at(type, x, 289, spot.z + 60);
		main.index = type;
		Assert.True(until(() => main.index == -1, 4));
		Assert.True(Vector3.Distance(scorer.position, spot) < 20);
		Assert.Contains(hoops, hoop => Vector3.Angle(ball.velocity, hoop - scorer.position) < 1);
	}

	[Fact]
	public void scorersShootAtAHoopFromTheirScoringSpot()
	{
		play(true);
		Rigidbody ball = kickOff();
		// Slot 5 shoots at the other goal and sets MyTeamThrewBall; slot 6 shoots at the own goal
		// and sets OtherTeamThrewBall.
		shoots(ball, 5, -123, new Vector3(-123, 289, 32), main.otherGoal1Pos, main.otherGoal2Pos, main.otherGoal3Pos);
		Assert.True(AIPlayer.MyTeamThrewBall);
		shoots(ball, 6, 21, new Vector3(21, 289, 39), main.myGoal1Pos, main.myGoal2Pos, main.myGoal3Pos);
		Assert.True(AIPlayer.OtherTeamThrewBall);
	}

	[Fact]
	public void thePassTargetShowsOnGazeOnlyWhileTheLocalPlayerHoldsTheBall()
	{
		play(true);
		main.start = true;
		run("wait 0.1");
		Transform mate = slot(5);
		// Child 10 of slot 5 is the pass target whose sprite shows the aim.
		Transform target = mate.GetChild(10);
		SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
		run("look MyChaser2", "wait 0.1");
		Assert.False(sprite.enabled);
		quaffle(slot(3).position);
		Assert.True(until(() => main.index == 3, 2));
		// Looking at the snitch first makes the look at the mate a fresh gaze.
		run("look snitch", "look MyChaser2", "wait 0.1");
		Assert.True(sprite.enabled);
		// The target sits a tenth of the way from the mate toward slot 3: with the mate at x 0 and
		// slot 3 at 50, it sits at 5.
		Vector3 expected = mate.position + (slot(3).position - mate.position) / 10;
		Assert.True(Vector3.Distance(target.position, expected) < 0.1f, target.position + " vs " + expected);
		// The tap throws, so the index goes back to -1 and the target hides again.
		run("tap");
		Assert.Equal(-1, main.index);
		Assert.False(sprite.enabled);
	}
}
