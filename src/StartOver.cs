using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ends a match or a practice and puts the game back as it was before the first start, then shows
/// an ad. The objects that may be hidden by then are wired below.
/// </summary>
public class StartOver : MonoBehaviour {

	public practice practiceButton;
	public startButton startGame;
	public snitch snitch;
	public thrownQuaffle quaffle;
	public GameObject TimeStuff;
	public GameObject score1;
	public GameObject score2;
	public GameObject gameStatus;
	public GameObject timeLeftText;
	public GameObject pause;
	public GameObject play;
	public GameObject end;

	public void startOverMethod () {
		main.start = false;
		main.startJustNow = true;
		main.index = -1;
		AIPlayer.OtherTeamThrewBall = false;
		AIPlayer.MyTeamThrewBall = false;
		// practice shows every player first; AIPlayer.startOver then hides type 9 again.
		practiceButton.startOver();
		for (int x = 0; x < main.players.Length; x++) {
			// Slot 3's model carries the local player's controller and an AIPlayer of type 3.
			Transform player = main.players[x].getTransform();
			if (player.GetComponent<AIPlayer>() != null) {
				player.GetComponent<AIPlayer>().startOver();
			}
			if (player.GetComponent<seeker>() != null) {
				player.GetComponent<seeker>().startOver();
			}
			if (player.GetComponent<controller>() != null) {
				player.GetComponent<controller>().startOver();
			}
		}
		snitch.startOver();
		quaffle.startOver();
		startGame.startOver();
		TimeStuff.SetActive(true);
		score1.GetComponent<Text>().text = "0";
		score1.GetComponent<Text>().enabled = false;
		score2.GetComponent<Text>().text = "0";
		score2.GetComponent<Text>().enabled = false;
		gameStatus.GetComponent<Text>().enabled = false;
		timeLeftText.GetComponent<Text>().enabled = false;
		if (GameObject.Find("GvrReticlePointer") != null) {
			GameObject.Find("GvrReticlePointer").GetComponent<MeshRenderer>().enabled = true;
		}
		pause.SetActive(false);
		play.SetActive(false);
		end.SetActive(false);
		main.ShowAd();
	}
}
