/*
 * Checks that ending a practice or a match puts the scene back as it was after the role was
 * chosen. mess scrambles what a round changes. assertRestored compares places, ball, flags,
 * scores, texts and buttons against spawns recorded before the round. It also checks that the ad
 * starting at an end holds the next countdown, that pause and play stop and resume the clock, and
 * the phone's clicks, including the case where Advertisement.ready is false.
 */
using cakeslice;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
	/// <summary>
	/// Role indexes 0 to 2 are the theory's data and also name the menu objects and main.position.
	/// </summary>
	static readonly string[] roles = { "Seeker", "Chaser", "Keeper" };

	static Transform slot(int x) => main.players[x].getTransform();

	/// <summary>
	/// A slot counts as shown only when both its collider and its Tops renderer are on.
	/// </summary>
	static bool shown(int x) => slot(x).GetComponent<CapsuleCollider>().enabled && slot(x).Find("Tops").GetComponent<SkinnedMeshRenderer>().enabled;

	/// <summary>
	/// Slot 3 keeps HeldQuaffle under its first child, and every other slot keeps it under its own
	/// transform.
	/// </summary>
	static GameObject heldBall(int x) => (x == 3 ? slot(x).GetChild(0) : slot(x)).Find("HeldQuaffle").gameObject;

	/// <summary>Messes up what a round changes: places, the ball held by 5, throw flags, scores, texts, an outline.</summary>
	static void mess(int role)
	{
		for (int x = 0; x < 11; x++) {
			slot(x).position += new Vector3(3, 3, 3);
		}
		GameObject.Find("snitch").transform.position += new Vector3(3, 3, 3);
		main.index = 5;
		heldBall(5).SetActive(true);
		heldBall(3).SetActive(true);
		GameObject.Find("quaffle").SetActive(false);
		AIPlayer.MyTeamThrewBall = AIPlayer.OtherTeamThrewBall = true;
		get<Text>("Team 1 Score").text = "15";
		get<Text>("Team 2 Score").text = "10";
		get<Text>("GameStatus").enabled = true;
		get<Outline>(roles[role]).enabled = false;
	}

	static void assertRestored(Vector3[] spawns, Vector3 quaffleSpawn, Vector3 snitchSpawn)
	{
		Assert.False(main.start);
		Assert.Equal(-1, main.index);
		Assert.False(AIPlayer.MyTeamThrewBall || AIPlayer.OtherTeamThrewBall);
		for (int x = 0; x < 11; x++) {
			// Every slot except 9 must be shown again, and each must be back at its recorded
			// spawn.
			Assert.Equal(x != 9, shown(x));
			Assert.Equal(spawns[x], slot(x).position);
			// Seekers never hold the quaffle.
			Assert.False(slot(x).GetComponent<AIPlayer>() != null && heldBall(x).activeSelf);
		}
		GameObject quaffle = GameObject.Find("quaffle");
		Assert.Equal(quaffleSpawn, quaffle.transform.position);
		Assert.True(quaffle.GetComponent<MeshRenderer>().enabled);
		GameObject snitch = GameObject.Find("snitch");
		Assert.Equal(snitchSpawn, snitch.transform.position);
		// Every value snitchShown gives must be true after an end.
		Assert.All(snitchShown(), Assert.True);
		Assert.Equal("Start Game", get<TextMesh>("StartGame").text);
		Assert.Equal("Practice", get<TextMesh>("Practice").text);
		Assert.True(get<MeshRenderer>("TimeText").enabled);
		Assert.True(get<BoxCollider>("MoreTime").enabled);
		foreach (string button in new[] { "pause", "play", "end" }) {
			Assert.Null(GameObject.Find(button));
		}
		Assert.True(get<MeshRenderer>("GvrReticlePointer").enabled);
		foreach (string score in new[] { "Team 1 Score", "Team 2 Score" }) {
			Assert.Equal("0", get<Text>(score).text);
			Assert.False(get<Text>(score).enabled);
		}
		Assert.False(get<Text>("GameStatus").enabled);
		Assert.False(get<Text>("MyTimeText").enabled);
		// An end starts the ad, so adPlaying is true right afterwards.
		Assert.True(main.adPlaying);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void theEndButtonUndoesAPracticeAndAMatchAndTheNextStartWaitsForTheAd(int role)
	{
		play(true);
		run("look " + roles[role], "tap");
		Assert.Equal(roles[role], main.position.name);
		// Spawns are recorded after the role choice, so they are what an end must restore.
		Vector3[] spawns = new Vector3[11];
		for (int x = 0; x < 11; x++) {
			spawns[x] = slot(x).position;
		}
		Vector3 quaffleSpawn = GameObject.Find("quaffle").transform.position;
		Vector3 snitchSpawn = GameObject.Find("snitch").transform.position;

		run("look Practice");
		Assert.True(until(() => main.start, 6));
		run("wait 0.1");
		// Only the seeker role needs the snitch.
		Assert.All(snitchShown(), shown => Assert.Equal(role == 0, shown));
		mess(role);
		run("look end", "tap");
		assertRestored(spawns, quaffleSpawn, snitchSpawn);

		Assert.True(until(() => !main.adPlaying, 3));
		startMatch(true);
		run("wait 0.1");
		Assert.True(GameObject.Find("quaffle").GetComponent<Rigidbody>().velocity.y > 0);
		Assert.NotNull(GameObject.Find("pause"));
		Assert.NotNull(GameObject.Find("end"));
		// The slot left out depends on the role: slot 10 for Seeker, slot 9 for Chaser and slot 1
		// for Keeper.
		Assert.Equal(role != 1, shown(9));
		Assert.Equal(role != 0, shown(10));
		Assert.Equal(role != 2, shown(1));
		// After the VR ad the camera was reset and the menu outlines redrawn.
		Assert.NotNull(Camera.main);
		Assert.True(get<Outline>(roles[role]).enabled);

		mess(role);
		run("look end", "tap");
		assertRestored(spawns, quaffleSpawn, snitchSpawn);
		// While the ad plays, gazing StartGame for a second leaves its text alone. After the ad,
		// gazing away and back starts the count at "Starting in 3".
		run("look StartGame", "wait 1");
		Assert.Equal("Start Game", get<TextMesh>("StartGame").text);
		Assert.True(until(() => !main.adPlaying, 3));
		run("look quaffle", "look StartGame");
		Assert.Equal("Starting in 3", get<TextMesh>("StartGame").text);
	}

	[Fact]
	public void pauseStopsTheClockPlayResumesItAndEndHidesBoth()
	{
		play(true);
		startMatch(true);
		run("wait 0.1", "look pause", "tap");
		Text clock = get<Text>("MyTimeText");
		Assert.False(main.start);
		Assert.Null(GameObject.Find("pause"));
		run("wait 1.5");
		// The clock still reads 0:30 after 1.5 paused seconds, and slot 3 has no velocity.
		Assert.Equal("0:30", clock.text);
		Assert.Equal(Vector3.zero, slot(3).GetComponent<Rigidbody>().velocity);

		run("look play", "tap");
		Assert.True(main.start);
		Assert.Null(GameObject.Find("play"));
		// Once resumed, the clock must reach 0:29 within two seconds.
		Assert.True(until(() => clock.text == "0:29", 2));

		run("look pause", "tap", "look end", "tap");
		Assert.False(main.start);
		Assert.Null(GameObject.Find("play"));
		Assert.Null(GameObject.Find("pause"));
		Assert.NotNull(GameObject.Find("StartGame"));
		Assert.True(until(() => !main.adPlaying, 3));
		// After the VR ad the camera is off for a second, and with it the gaze.
		Assert.True(until(() => Camera.main == null, 2));
		run("look Seeker", "tap");
		// With no camera the gaze tap hits nothing, so the role stays Chaser.
		Assert.Equal("Chaser", main.position.name);
	}

	[Fact]
	public void onThePhoneATouchPausesResumesAndEndsAndTheUnityAdHoldsTheCountdown()
	{
		play(false);
		startMatch(false);
		run("wait 0.1", "click pause");
		Assert.False(main.start);
		Assert.NotNull(GameObject.Find("play"));
		run("click play");
		Assert.True(main.start);
		run("click end");
		Assert.False(main.start);
		Assert.Null(GameObject.Find("end"));
		Assert.True(main.adPlaying);
		run("click StartGame", "wait 1", "click StartGame");
		Assert.Equal("Start Game", get<TextMesh>("StartGame").text);
		Assert.True(until(() => !main.adPlaying, 3));
		run("click StartGame");
		Assert.Equal("Starting in 3", get<TextMesh>("StartGame").text);

		// With no Unity ad ready, nothing holds the next countdown.
		startMatch(false);
		// With no ad ready, the end leaves adPlaying false and StartGame counts down at the first
		// click.
		Advertisement.ready = false;
		run("wait 0.1", "click end", "click StartGame");
		Assert.False(main.adPlaying);
		Assert.Equal("Starting in 3", get<TextMesh>("StartGame").text);
	}
}
