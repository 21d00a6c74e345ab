using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChoiceTests : GameTest
{
	[Fact]
	public void choosingVrLoadsTheVrArenaAndASavedChoiceSkipsTheScreen()
	{
		run("toggle SaveChoice");
		play(true);
		Assert.Equal("VRLoadGame", Engine.sceneName);
		Assert.True(main.inVrMode);
		Engine.load(0);
		run("wait 0.1");
		Assert.Equal("VRLoadGame", Engine.sceneName);
	}
}
