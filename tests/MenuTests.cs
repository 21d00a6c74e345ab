/*
 * Tests the team colour choice from the menu, made by a gazed tap in VR or a click on the phone.
 * The choice drives several things: which outline and sound are on, the saved colour, and the tint
 * on the Tops material of each player slot. Own and rival slots are checked separately. The rival
 * colour is drawn when a match starts, and the saved choice is read back after the PhoneLoadGame
 * scene loads.
 */
using cakeslice;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// The two lists split the eleven slots 0 to 10 between the teams, and each test checks every
	/// slot in a list against one colour.
	/// </summary>
	static readonly int[] own = { 1, 3, 5, 7, 9, 10 };
	static readonly int[] rival = { 0, 2, 4, 6, 8 };

	/// <summary>
	/// Reads the material colour of the slot's Tops child, which is the part the team colour tints.
	/// </summary>
	static Color tops(int slot)
	{
		return main.players[slot].getTransform().Find("Tops").GetComponent<SkinnedMeshRenderer>().material.color;
	}

	[Fact]
	public void aGazedTapPicksTheOwnTeamsColourOutlineAndTint()
	{
		play(true);
		Assert.True(get<Outline>("GreenTeam").enabled);
		// Blue was gazed and left, so only red takes the tap.
		run("look BlueTeam", "look RedTeam", "tap");
		Assert.Equal(2, main.colorType);
		Assert.Equal(Color.red, main.myTeamColor);
		Assert.True(get<Outline>("RedTeam").enabled);
		Assert.False(get<Outline>("GreenTeam").enabled);
		Assert.False(get<Outline>("BlueTeam").enabled);
		Assert.True(get<AudioSource>("RedTeam").isPlaying);
		Assert.False(get<AudioSource>("BlueTeam").isPlaying);
		foreach (int slot in own) {
			Assert.Equal(Color.red, tops(slot));
		}
		foreach (int slot in rival) {
			Assert.Equal(Color.white, tops(slot));
		}
	}

	[Fact]
	public void theRivalDrawnAtAStartDiffersFromTheClickedColourAndIsTinted()
	{
		play(false);
		run("click BlueTeam");
		Assert.Equal(Color.blue, main.myTeamColor);
		startMatch(false);
		Assert.Equal(Color.blue, get<Text>("Team 1 Score").color);
		Assert.Equal(main.otherTeamColor, get<Text>("Team 2 Score").color);
		// The draw is random: repeat it so that a draw of the own colour cannot slip through.
		for (int i = 0; i < 20; i++) {
			Assert.NotEqual(Color.blue, main.otherTeamColor);
			foreach (int slot in rival) {
				Assert.Equal(main.otherTeamColor, tops(slot));
			}
			foreach (int slot in own) {
				Assert.Equal(Color.blue, tops(slot));
			}
			// Redraws the rival colour, so each of the twenty passes checks a fresh draw against
			// blue.
			main.setOtherTeamColors();
		}
	}

	[Fact]
	public void theSavedColourSurvivesASceneLoad()
	{
		play(false);
		run("click YellowTeam");
		Engine.load("PhoneLoadGame");
		run("wait 0.1");
		Assert.Equal(Color.yellow, main.myTeamColor);
		Assert.True(get<Outline>("YellowTeam").enabled);
		Assert.False(get<Outline>("GreenTeam").enabled);
		foreach (int slot in own) {
			Assert.Equal(Color.yellow, tops(slot));
		}
		// Slot 0 is a rival slot, and it stays white because no match has started to draw a rival
		// colour.
		Assert.Equal(Color.white, tops(0));
	}
}
