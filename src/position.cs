/*
 * Makes a text label act as a selectable position, starting with the selection object stored in
 * main.position and outlined. A click, or a press while in range, stores this label in
 * main.position, clears the Chaser, Keeper and Seeker outlines and sets them to bold, then
 * outlines this one in bold italic.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class position : MonoBehaviour {

	public int positionNum;
	public GameObject selection;
	private bool inRange = false;

	System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();

	// Use this for initialization
	void Start () {
		main.position = selection;
		transform.GetComponent<cakeslice.Outline> ().enabled = false;
		selection.GetComponent<cakeslice.Outline> ().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (inRange == true)
		{	
			
			if (Input.GetMouseButtonDown (0) || Input.touchCount > 0) {
				// A held touch keeps touchCount above zero every frame, so presses within 300 ms
				// of the last accepted one are ignored.
				if (timer.ElapsedMilliseconds > 300) {
					onClick ();
					timer.Reset ();
					timer.Start ();
				}
			}
		}
	}

	public void OnMouseDown() {		
		onClick ();
	}

	void onClick() {
		main.position = transform.gameObject;

		// These three labels are looked up by name each click and must exist in the scene.
		GameObject.Find ("Chaser").GetComponent<cakeslice.Outline> ().enabled = false;
		GameObject.Find ("Chaser").GetComponent<TextMesh> ().fontStyle = FontStyle.Bold;

		GameObject.Find ("Keeper").GetComponent<cakeslice.Outline> ().enabled = false;
		GameObject.Find ("Keeper").GetComponent<TextMesh> ().fontStyle = FontStyle.Bold;

		GameObject.Find ("Seeker").GetComponent<cakeslice.Outline> ().enabled = false;
		GameObject.Find ("Seeker").GetComponent<TextMesh> ().fontStyle = FontStyle.Bold;

		transform.GetComponent<cakeslice.Outline> ().enabled = true;
		transform.GetComponent<TextMesh> ().fontStyle = FontStyle.BoldAndItalic;

		transform.GetComponent<AudioSource> ().Play ();
	}

	public void InRange() {
		// The guard shifts the label only on entry, so repeated InRange calls don't drift it;
		// NotInRange undoes the shift the same way.
		if (inRange == false) {
			transform.position = transform.position + (new Vector3 (1f, 0f, 0f));
		}
		inRange = true;

		GameObject.Find ("Chaser").GetComponent<TextMesh> ().color = Color.white;
		GameObject.Find ("Keeper").GetComponent<TextMesh> ().color = Color.white;
		GameObject.Find ("Seeker").GetComponent<TextMesh> ().color = Color.white;
		transform.GetComponent<TextMesh>().color = Color.yellow;
	}

	public void NotInRange() {
		if (inRange == true) {
			transform.position = transform.position + (new Vector3 (-1f, 0f, 0f));
		}
		inRange = false;
		transform.GetComponent<TextMesh> ().color = Color.white;
	}
}
