using UnityEngine;
using cakeslice;

/// <summary>
/// A team colour item of the menu: gaze and a tap, or a click, makes it the local team's colour.
/// colorNum numbers the colours as main.setOtherTeamColors does: 0 green, 1 yellow, 2 red, 3 blue.
/// </summary>
public class TeamColor : MonoBehaviour {

	public int colorNum;
	public Color color;
	private bool inRange = false;

	System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();

	void Start () {
		// main.colorType outlives a scene load, so the kept choice is taken up again.
		if (main.colorType == colorNum) {
			main.myTeamColor = color;
			tint(false);
		}
		GetComponent<Outline>().enabled = main.colorType == colorNum;
	}

	void Update () {
		if (inRange == true) {
			// A held touch counts on every frame, so the 300 ms gap allows one click at a time.
			if (Input.GetMouseButtonDown(0) || Input.touchCount > 0) {
				if (timer.ElapsedMilliseconds > 300) {
					onClick();
					timer.Reset();
					timer.Start();
				}
			}
		}
	}

	public void OnMouseDown () {
		onClick();
	}

	void onClick () {
		main.colorType = colorNum;
		main.myTeamColor = color;
		main.resetOutlines();
		tint(false);
		GetComponent<AudioSource>().Play();
	}

	public void setOtherTeamColor () {
		tint(true);
	}

	/// <summary>
	/// Colours the tops of the rival team (the even slots up to 8) or of the local team (the rest).
	/// </summary>
	void tint (bool otherTeam) {
		for (int x = 0; x < main.players.Length; x++) {
			if ((x % 2 == 0 && x != 10) == otherTeam) {
				main.players[x].getTransform().Find("Tops").GetComponent<SkinnedMeshRenderer>().material.color = color;
			}
		}
	}

	public void InRange () {
		inRange = true;
	}

	public void NotInRange () {
		inRange = false;
	}
}
