/*
 * Plays the menu and matches through the example's commands, in VR by gaze and tap and on the
 * phone by click. The tests cover the time button, the role choice, the Start Game countdown,
 * practice for each role, and the match clock with its result. Each test reads scene objects by
 * name and the statics of main and practice after GameTest's fresh first launch.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using cakeslice;
using Xunit;

public class MatchTests : GameTest
{
	/// <summary>
	/// Tells whether the player in that slot of main.players has its Body mesh drawn. The tests use
	/// it to see which players a role or mode keeps on the field.
	/// </summary>
	static bool shown(int slot)
	{
		return main.players[slot].getTransform().Find("Body").GetComponent<SkinnedMeshRenderer>().enabled;
	}

	[Fact]
	public void aTapOnTheGazedTimeButtonAddsThirtySeconds()
	{
		play(true);
		run("look MoreTime", "tap");
		Assert.NotNull(GameObject.Find("TimeMenu"));
		Assert.Equal("1:00", get<TextMesh>("TimeText").text);
		// A click on the gazed button is a press too, in the same frame: still one step.
		run("wait 0.4", "click MoreTime");
		Assert.Equal("1:30", get<TextMesh>("TimeText").text);
	}

	[Fact]
	public void aHeldTouchStepsOnceAndNineMinutesIsTheCapWhereAClickClosesTheMenu()
	{
		play(true);
		TextMesh time = get<TextMesh>("TimeText");
		AudioSource sound = get<AudioSource>("MoreTime");
		// Two taps and a click with no wait between them end at 1:30, only one step past the 1:00
		// that a single tap gives in the test above.
		run("look MoreTime", "tap", "tap", "click MoreTime");
		Assert.Equal("1:30", time.text);
		// The button steps from whatever the label shows, so writing 8:30 puts it one step below
		// the 9:00 cap.
		time.text = "8:30";
		run("click MoreTime");
		Assert.Equal("9:00", time.text);
		Assert.NotNull(GameObject.Find("TimeMenu"));
		// The sound is stopped first, so the assert below shows that a click at the cap plays
		// nothing and only closes the menu.
		sound.Stop();
		run("click MoreTime");
		Assert.Equal("9:00", time.text);
		Assert.Null(GameObject.Find("TimeMenu"));
		Assert.False(sound.isPlaying);
	}

	[Fact]
	public void aTapOnTheGazedPositionOrAClickSelectsItAloneAndATapWithoutGazeDoesNothing()
	{
		play(true);
		Assert.Equal("Chaser", main.position.name);
		run("look Seeker", "tap");
		Assert.True(get<AudioSource>("Seeker").isPlaying);
		// This tap comes while the gaze is on the tutorial text, so Seeker must stay chosen.
		run("look TurtorialText", "wait 0.3", "tap");
		// The first pass checks Seeker, picked by gaze. The second checks Keeper, picked by the
		// click at the end of the first pass.
		foreach (string chosen in new[] { "Seeker", "Keeper" }) {
			Assert.Equal(chosen, main.position.name);
			foreach (string role in new[] { "Seeker", "Chaser", "Keeper" }) {
				Assert.Equal(role == chosen, get<Outline>(role).enabled);
				Assert.Equal(role == chosen ? FontStyle.BoldAndItalic : FontStyle.Bold, get<TextMesh>(role).fontStyle);
			}
			run("click Keeper");
		}
	}

	[Fact]
	public void lookingAtStartGameCountsDownThenStartsTheMatchForTheSetLength()
	{
		play(true);
		// The countdown reads this label as 2 × 60 + 30 = 150 seconds, the timeLeft checked once
		// the match starts.
		get<TextMesh>("TimeText").text = "2:30";
		TextMesh label = get<TextMesh>("StartGame");
		AudioSource tick = get<AudioSource>("StartGame");
		GameObject timeStuff = GameObject.Find("TimeStuff");
		var seen = new List<string>();
		run("look StartGame");
		// The label is recorded on every frame, so its distinct texts must be exactly the three
		// countdown steps, in order.
		Assert.True(until(() => { seen.Add(label.text); return main.start; }, 6));
		Assert.Equal(new[] { "Starting in 3", "Starting in 2", "Starting in 1" }, seen.Distinct());
		Assert.True(tick.isPlaying);
		Assert.Equal(150f, main.timeLeft);
		Assert.False(label.gameObject.activeSelf);
		Assert.False(timeStuff.activeSelf);
		Assert.True(get<Text>("MyTimeText").enabled);
		Assert.True(get<Text>("Team 1 Score").enabled);
		Assert.True(get<Text>("Team 2 Score").enabled);
		Assert.NotEqual(main.myTeamColor, main.otherTeamColor);
		Assert.Equal(main.otherTeamColor, get<Text>("Team 2 Score").color);
		// With the default Chaser role slot 10 plays and slot 9 is hidden. The next test shows the
		// reverse for Seeker.
		Assert.True(shown(10) && !shown(9));
		Assert.True(get<Outline>("quaffle").enabled);
	}

	[Fact]
	public void theCountdownWaitsWhileAnAdPlaysRestartsWhenTheGazeLeavesAndTheSeekerSwapsPlayers9And10()
	{
		play(true);
		run("click Seeker");
		TextMesh label = get<TextMesh>("StartGame");
		run("look StartGame");
		Assert.True(until(() => label.text == "Starting in 2", 3));
		main.adPlaying = true;
		run("wait 1.5");
		Assert.Equal("Starting in 2", label.text);
		main.adPlaying = false;
		Assert.True(until(() => label.text == "Starting in 1", 2));
		// Looking away resets the label at once, and looking back starts again from 3, not from
		// where the count stopped.
		run("look TurtorialText");
		Assert.Equal("Start Game", label.text);
		run("look StartGame");
		Assert.Equal("Starting in 3", label.text);
		Assert.True(until(() => main.start, 5));
		Assert.True(shown(9) && !shown(10));
		Assert.False(get<Outline>("quaffle").enabled);
	}

	[Fact]
	public void practiceRunsLongWithoutCrowdShowsTheRoleHintForSixSecondsAndHidesTheMenuAndSnitch()
	{
		play(true);
		Text status = get<Text>("GameStatus");
		run("look Practice");
		Assert.True(until(() => main.start, 6));
		Assert.True(practice.inPractice);
		// 6000 s is 100 × 60, which the clock shows below as 100:00.
		Assert.Equal(6000f, main.timeLeft);
		Assert.Equal("", get<TextMesh>("Practice").text);
		Assert.False(get<MeshRenderer>("MoreTime").enabled || get<BoxCollider>("MoreTime").enabled || get<MeshRenderer>("TimeText").enabled);
		Assert.True(status.enabled);
		Assert.Equal("1)Run into the ball\n2)Tap the screen when you see a\ntarget in the goal", status.text);
		Assert.Equal(0.5f, status.color.a);
		Assert.True(shown(0) && new[] { 2, 4, 5, 6, 7, 8, 10 }.All(s => !shown(s)));
		Assert.All(snitchShown(), Assert.False);
		run("wait 0.1");
		Assert.Equal("100:00", get<Text>("MyTimeText").text);
		Assert.False(get<AudioSource>("Box001").isPlaying);
		// The test allows 8 s of frames for the hint to hide, then checks that the size and full
		// alpha of the status text are back.
		Assert.True(until(() => !status.enabled, 8));
		Assert.Equal(30, status.fontSize);
		Assert.Equal(1f, status.color.a);
	}

	// Slots 1 and 9 are left out: AIPlayer's own role swap shows them again at the start.
	[Theory]
	[InlineData("Seeker", "Catch the snitch\nUse the boost button", new[] { 3 }, new[] { 0, 2, 4, 5, 6, 7, 8, 10 })]
	[InlineData("Keeper", "1)Block the goal\n2)Tap the throw button\nafter you have the ball", new[] { 2, 3, 4, 6 }, new[] { 0, 5, 7, 8, 10 })]
	public void practiceOnThePhoneIgnoresClicksDuringAnAdThenHintsAndHidesWhatTheRoleDoesNotNeed(string role, string hint, int[] kept, int[] hidden)
	{
		play(false);
		// During the ad the Practice click starts nothing, so its label stays Practice. The role
		// click in the same run still takes effect, because its hint appears once practice starts.
		main.adPlaying = true;
		run("click " + role, "click Practice");
		Assert.Equal("Practice", get<TextMesh>("Practice").text);
		main.adPlaying = false;
		run("click Practice");
		Assert.True(until(() => main.start, 6));
		Assert.Equal(hint, get<Text>("GameStatus").text);
		Assert.All(kept, s => Assert.True(shown(s)));
		Assert.All(hidden, s => Assert.False(shown(s)));
		Assert.Equal(role == "Keeper", get<MeshRenderer>("quaffle").enabled);
		Assert.Equal(role == "Seeker", get<MeshRenderer>("snitch").enabled);
	}

	[Fact]
	public void theClockCountsDownASecondATimeBeepsInTheLastTenAndAtZeroTheScoresGiveWinLossOrTie()
	{
		play(false);
		get<TextMesh>("TimeText").text = "1:05";
		startMatch(false);
		// No snitch catch may change the scores under test.
		get<SphereCollider>("snitch").enabled = false;
		Text clock = get<Text>("MyTimeText");
		Text status = get<Text>("GameStatus");
		AudioSource[] sounds = GameObject.Find("GameManager").GetComponents<AudioSource>();
		run("wait 0.1");
		Assert.Equal("1:05", clock.text);
		Assert.True(get<AudioSource>("Box001").isPlaying);
		// Jumping to 11 s reaches the last ten seconds without waiting out the minute.
		main.timeLeft = 11;
		Assert.True(until(() => main.timeLeft == 10, 2));
		// The stopwatch times the tick from 10 to 9, which must take more than 950 ms. The beep,
		// sound index 3, starts only after that tick.
		Stopwatch second = Stopwatch.StartNew();
		Assert.False(sounds[3].isPlaying);
		Assert.True(until(() => main.timeLeft == 9, 2));
		Assert.True(second.ElapsedMilliseconds > 950);
		Assert.Equal("0:09", clock.text);
		Assert.True(sounds[3].isPlaying);
		// Each outcome gives the two score texts, the result text, the index of the sound that
		// plays beside the beep, and the status colour. For 2 to 1, the playing sounds must be
		// exactly 0 and 3.
		var outcomes = new[] { ("2", "1", "You Won!", 0, main.myTeamColor), ("0", "15", "You Lost!", 1, main.otherTeamColor), ("15", "15", "Its a tie!", 2, Color.white) };
		foreach (var (score1, score2, result, sound, color) in outcomes) {
			get<Text>("Team 1 Score").text = score1;
			get<Text>("Team 2 Score").text = score2;
			foreach (AudioSource s in sounds) {
				s.Stop();
			}
			// Setting start again with one second left runs a fresh ending in the same match. All
			// sounds were stopped just before, so only the new ones count.
			main.start = true;
			main.timeLeft = 1;
			Assert.True(until(() => !main.start, 3));
			Assert.True(status.enabled);
			Assert.Equal(result, status.text);
			Assert.Equal(color, status.color);
			Assert.Equal(new[] { sound, 3 }, Enumerable.Range(0, 4).Where(i => sounds[i].isPlaying));
			Assert.Equal("0:00", clock.text);
		}
	}
}
