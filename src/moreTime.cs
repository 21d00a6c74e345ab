using UnityEngine;
using UnityEngine.SceneManagement;

public class moreTime : MonoBehaviour {

	private bool inRange = false;
	public GameObject timeTextObject;
	public GameObject target;

	System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();

	// Use this for initialization
	void Start () {
		target.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {

		if (inRange == true) {	

			// A held touch counts on every frame, so the 300 ms stopwatch gap limits a press to
			// one step.
			if (Input.GetMouseButtonDown (0) || Input.touchCount > 0) {

				if (timer.ElapsedMilliseconds > 300) {
					timer.Reset ();
					timer.Start ();
					onClick ();
				}
			}
		}
	}

	public void OnMouseDown() {
		// The click is also a press that Update sees later in this frame; restarting the stopwatch
		// keeps the two to one step.
		timer.Reset ();
		timer.Start ();
		onClick ();
	}

	void onClick() {

		TextMesh t = timeTextObject.GetComponent<TextMesh> ();
		// The text must read "M:SS" with a single minute digit, e.g. "4:30" gives 4 and 30.
		string minText = t.text.Substring (0, 1);
		string secText = t.text.Substring (2, 2);
		int timeMin = int.Parse(minText);
		int timeSec = int.Parse(secText);

		Debug.Log ("timeMin " + timeMin);
		Debug.Log ("timeSec " + timeSec);

		// Nine minutes is the cap: a click at 9:00 closes the menu instead of adding time.
		if (timeMin == 9 && timeSec == 0) {
			target.SetActive (false); //close time menu
		} else {
			GetComponent<AudioSource> ().Play (); 
			
			if (timeSec == 0) {
				timeSec = 30;
			} else if (timeSec == 30) {
				timeSec = 0;
				timeMin++;
			}

			string secString;
			if(timeSec == 0) {
				secString = "00";
			} else {
				secString = "30";
			}

			t.text = "" + timeMin + ":" + secString;
		}
	}

	public void InRange() {
		inRange = true;
		target.SetActive (true);
	}
	
	public void NotInRange() {
		inRange = false;
		target.SetActive (false);
	}
}
