/*
 * Checks the local player's controller both in VR, with gaze, screen holds and taps, and on the
 * phone, with the Boost and Throw buttons. The player flies along the head's forward at speed or
 * boostSpeed, and only during a match. It throws the held quaffle the way it looks. There is no
 * throw without the ball, and none in VR without a target in range. Tackles by OtherChaser1 move
 * the ball between index 3 and 2, with dontCatch timing the retake.
 */
using System.Diagnostics;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void thePlayerFliesWhereItLooksOnlyInAMatchAndFasterWhileBoosting(bool vr)
	{
		play(vr);
		Transform me = GameObject.Find("Player").transform;
		controller player = me.GetComponent<controller>();
		Vector3 spawn = me.position;
		run("look Box001", "wait 0.3");
		// Equality is exact: before start is set, gazing must not move the player at all.
		Assert.True(me.position == spawn);
		main.start = true;
		run("look Box003");
		flies(me, "wait 0.5", player.speed);
		run("look Box005");
		// Boosting is a screen hold in VR and the Boost button on the phone, and the speed falls
		// back to the normal one after it.
		flies(me, vr ? "hold 0.5" : "press Boost 0.5", player.boostSpeed);
		flies(me, "wait 0.2", player.speed);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void theThrowReleasesTheHeldBallTheWayItLooks(bool vr)
	{
		play(vr);
		Transform me = GameObject.Find("Player").transform;
		controller player = me.GetComponent<controller>();
		GameObject quaffle = catchBall(me);
		quaffle.transform.position = Vector3.zero;
		main.start = true;
		run("look MyChaser2");
		if (vr) {
			// Only in VR does the test require the gazed mate's target to be in range before the
			// throw.
			Assert.True(myTeamPlayerTarget.inRange);
		}
		run(throwBall(vr));
		Assert.Equal(-1, main.index);
		Assert.False(player.heldBall.activeSelf);
		Assert.True(quaffle.activeSelf);
		// The released ball starts within 2.5 of the held ball and flies within 1 degree of the
		// head's forward, faster than 50.
		Assert.True(Vector3.Distance(quaffle.transform.position, player.heldBall.transform.position) < 2.5f);
		Vector3 velocity = quaffle.GetComponent<Rigidbody>().velocity;
		Assert.True(Vector3.Angle(velocity, me.GetChild(0).forward) < 1f && velocity.magnitude > 50f, "thrown at " + velocity);
		Assert.True(AIPlayer.MyTeamThrewBall);
		Assert.True(player.dontCatch);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void noThrowWithoutTheBallNorInVrWithoutAShownTarget(bool vr)
	{
		play(vr);
		Transform me = GameObject.Find("Player").transform;
		controller player = me.GetComponent<controller>();
		main.start = true;
		run("look MyChaser2");
		Assert.False(myTeamPlayerTarget.inRange);
		run(throwBall(vr));
		run("look Box001");
		Assert.False(AIPlayer.MyTeamThrewBall || player.dontCatch);
		// A press made without the ball is not kept for when the ball comes.
		catchBall(me);
		run("wait 0.2");
		Assert.Equal(3, main.index);
		if (vr) {
			// Gazing a rival after the mate hides the target, so the tap must throw nothing.
			run("look MyChaser2", "look OtherChaser1", "tap", "wait 0.1");
			Assert.False(myTeamPlayerTarget.inRange);
			Assert.Equal(3, main.index);
		}
		Assert.True(player.heldBall.activeSelf);
		Assert.False(AIPlayer.MyTeamThrewBall || player.dontCatch);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void aRivalsTackleTakesTheBallAndSlotThreeTakesItBackOnlyOnceDontCatchClears(bool vr)
	{
		play(vr);
		Transform me = GameObject.Find("Player").transform;
		controller player = me.GetComponent<controller>();
		AIPlayer rival = get<AIPlayer>("OtherChaser1");
		catchBall(me);
		touch(rival.transform, me);
		// The rival, index 2, takes the ball, the player's second AudioSource plays and dontCatch
		// is set.
		Assert.Equal(2, main.index);
		Assert.False(player.heldBall.activeSelf);
		Assert.True(rival.heldBall.activeSelf);
		Assert.True(me.GetComponents<AudioSource>()[1].isPlaying);
		Assert.True(player.dontCatch);
		Stopwatch tackled = Stopwatch.StartNew();
		// A second contact while dontCatch is on must not win the ball back.
		touch(rival.transform, me);
		Assert.Equal(2, main.index);
		Assert.True(until(() => !player.dontCatch, 4));
		// dontCatch must clear between 1.8 and 3.5 seconds after the tackle.
		Assert.InRange(tackled.ElapsedMilliseconds, 1800, 3500);
		// Once it clears, the next contact gives the ball back to index 3 and sets dontCatch
		// again.
		touch(rival.transform, me);
		Assert.Equal(3, main.index);
		Assert.True(player.heldBall.activeSelf);
		Assert.False(rival.heldBall.activeSelf);
		Assert.True(player.dontCatch);
	}

	static string[] throwBall(bool vr)
	{
		// VR throws with a tap; the phone clicks Throw and then waits 0.02 seconds.
		return vr ? new[] { "tap" } : new[] { "click Throw", "wait 0.02" };
	}

	/// <summary>Runs the command and checks the player moved along the head's forward at this speed.</summary>
	static void flies(Transform me, string command, float speed)
	{
		Vector3 from = me.position;
		Vector3 look = me.GetChild(0).forward;
		run(command);
		// The duration is the command's last word, so "hold 0.5" at a speed of 10 expects 5 units
		// along the look.
		Vector3 expected = from + look * speed * float.Parse(command.Split(' ')[^1]);
		Assert.True(Vector3.Distance(me.position, expected) < 0.1f, command + ": at " + me.position + ", expected " + expected);
	}

	/// <summary>Puts the quaffle onto the player, whose type 3 AIPlayer catches it.</summary>
	static GameObject catchBall(Transform me)
	{
		GameObject quaffle = GameObject.Find("quaffle");
		quaffle.transform.position = me.position;
		Assert.True(until(() => main.index == 3, 3));
		return quaffle;
	}

	/// <summary>Brings the rival into a fresh contact with the player.</summary>
	static void touch(Transform rival, Transform me)
	{
		// Lifting the rival 10 up first ends any contact, so the second placement counts as a new
		// one.
		rival.position = me.position + Vector3.up * 10;
		run("wait 0.04");
		rival.position = me.position;
		run("wait 0.04");
	}
}
