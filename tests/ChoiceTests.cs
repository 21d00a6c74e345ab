/*
 * Checks the flow between the choice screen and the two game scenes. Picking VR opens VRLoadGame,
 * and a later return to scene 0 forwards there again. The mode icon leads back to ChoiceScreen and
 * unticks SaveChoice. The help boards show only on the first load of a game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChoiceTests : GameTest
{
	[Fact]
	public void choosingVrLoadsTheVrArenaAndASavedChoiceSkipsTheScreen()
	{
		play(true);
		Assert.Equal("VRLoadGame", Engine.sceneName);
		Assert.True(main.inVrMode);
		Engine.load(0);
		// After 0.1 s of frames the scene must already be VRLoadGame, so the choice screen moved
		// on by itself without any click.
		run("wait 0.1");
		Assert.Equal("VRLoadGame", Engine.sceneName);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void aTapOnTheGazedOrTouchedModeIconGoesBackToTheChoiceScreenAndUnticksTheSavedChoice(bool vr)
	{
		play(vr);
		// The icon takes a tap 700 ms after it is made.
		run("wait 0.4");
		if (vr) {
			run("look BackToMenu");
			Assert.NotNull(GameObject.Find("BiggerVr"));
			Assert.False(get<SpriteRenderer>("BackToMenu").enabled);
			run("tap");
		} else {
			run("click BackToMenu");
		}
		Assert.Equal("ChoiceScreen", Engine.sceneName);
		run("wait 0.1");
		Assert.Equal("ChoiceScreen", Engine.sceneName);
		Assert.False(get<Toggle>("SaveChoice").isOn);
	}

	[Fact]
	public void theHelpBoardsShowOnlyOnTheFirstRun()
	{
		play(false);
		foreach (string help in Scenes.helps) {
			Assert.True(get<MeshRenderer>(help).enabled);
		}
		Engine.load("PhoneLoadGame");
		run("wait 0.1");
		foreach (string help in Scenes.helps) {
			Assert.False(get<MeshRenderer>(help).enabled);
		}
	}
}
