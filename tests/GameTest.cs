using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The scripts keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a first launch: no PlayerPrefs, the statics as the game starts them, and the
/// example's scenes registered. Commands are the example's, as a user types them.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		main.start = false;
		main.startJustNow = true;
		main.index = -1;
		main.timeLeft = 1800;
		main.adPlaying = false;
		Advertisement.ready = true;
		main.colorType = 0;
		main.myTeamColor = default;
		main.otherTeamColor = default;
		practice.inPractice = false;
		AIPlayer.MyTeamThrewBall = false;
		AIPlayer.OtherTeamThrewBall = false;
		myTeamPlayerTarget.inRange = false;
		Scenes.register();
		Engine.load(0);
	}

	protected static void run(params string[] commands)
	{
		foreach (string command in commands) {
			Assert.True(Program.execute(command));
		}
	}

	/// <summary>
	/// Chooses VR or phone on the choice screen, lets the game scene load, then waits out the 300 ms
	/// that the menu items' taps wait after they are made.
	/// </summary>
	protected static void play(bool vr)
	{
		run(vr ? "click StartVRGame" : "click StartPhoneGame", "wait 0.02", "wait 0.4");
	}

	/// <summary>Runs frames until the condition holds, for at most this many seconds.</summary>
	protected static bool until(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds && !condition(); t += Engine.frameLength) {
			Engine.run(Engine.frameLength);
		}
		return condition();
	}

	/// <summary>Looks at Start Game (VR) or clicks it (phone) until the match starts.</summary>
	protected static void startMatch(bool vr)
	{
		if (vr) {
			run("look StartGame");
		}
		Assert.True(until(() => { if (!vr) run("click StartGame"); return main.start; }, 6));
	}

	/// <summary>Whether the snitch's body and its two wings are drawn.</summary>
	protected static bool[] snitchShown()
	{
		Transform snitch = GameObject.Find("snitch").transform;
		return new[] { snitch.GetComponent<MeshRenderer>().enabled, snitch.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().enabled, snitch.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().enabled };
	}

	protected static T get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
