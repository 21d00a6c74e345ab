/*
 * Shows a marker sprite for the player at main.players[3], visible only while main.index is 3 and
 * InRange has been called; the static inRange flag is shared by all instances.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class myTeamPlayerTarget : MonoBehaviour {

	public static bool inRange = false;
	public int type;

	// Use this for initialization
	void Start () {
		transform.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (main.index != 3) {
			NotInRange ();
		}

		// Places the marker one tenth of the way from the parent to that player: with the parent
		// at x=0 and the player at x=10, it sits at x=1.
		transform.position = transform.parent.position + ((main.players[3].getTransform().position - transform.parent.position) / 10);
		transform.LookAt (main.players[3].getTransform());
	}

	public void InRange() {
		
		if (main.index == 3) {
			inRange = true;
			transform.GetComponent<SpriteRenderer>().enabled = true;
		}
	}
	
	public void NotInRange() {
		inRange = false;
		transform.GetComponent<SpriteRenderer>().enabled = false;
	}
}
