/*
 * Runs one match scene: Start fills a static roster of eleven players, and Update counts the match
 * clock down once the static start flag is set, then picks win, loss or tie from the two score
 * texts. The statics (players, index, start, timeLeft, adPlaying, team colours) are shared with
 * the other scripts, so Start must run before getPlayer or getPlayerHoldingQuaffle is called. Ads
 * come from a VRAd in VR mode or Unity Advertisements otherwise, and adPlaying is true while one
 * is showing. After a VR ad ends or fails, the camera is cycled, the menu highlights are restored
 * and a fresh ad is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Diagnostics;
using cakeslice;
using UnityEngine.Advertisements; 
using UnityEngine.SceneManagement;
using OmniVirt;
using Outline = cakeslice.Outline;

/// <summary>
/// Scene controller; its static members are reached by class name from other scripts, as menu does
/// with main.start.
/// </summary>
public class main : MonoBehaviour {
	public AIPlayer otherKeeper;
	public AIPlayer myKeeper;
	public AIPlayer otherChaser1;
	public controller me;
	public controllerPhone meInPhone;
	public AIPlayer otherChaser2;
	public AIPlayer myChaser2;
	public AIPlayer otherChaser3;
	public AIPlayer myChaser3;
	public seeker otherSeeker;
	public AIPlayer myChaser1;
	public seeker mySeeker;
	public GameObject timeLeftText;
	public GameObject pause;
	public GameObject end;
	/// <summary>
	/// Slot order is fixed by Start: even slots hold the fields named other*, and odd slots hold
	/// the my* fields and, at slot 3, the player this device controls.
	/// </summary>
	public static IPlayer[] players = new IPlayer[11];
	/// <summary>
	/// Slot in players of the quaffle holder; -1 means no holder, and getPlayerHoldingQuaffle then
	/// returns null.
	/// </summary>
	public static int index = -1;
	public static bool start = false;
	/// <summary>
	/// Seconds left in the match, counted down by one per elapsed second in Update; 1800 displays
	/// as "30:00".
	/// </summary>
	public static float timeLeft = 1800;
	private Stopwatch timer = Stopwatch.StartNew();
	/// <summary>
	/// Makes the first Update after start is set show the match UI, restart the stopwatch and start
	/// the crowd audio once.
	/// </summary>
	public static bool startJustNow = true;
	/// <summary>
	/// True while an ad is showing; set in ShowAd and cleared by either ad callback.
	/// </summary>
	public static bool adPlaying = false;
	public static Vector3 myGoal1Pos= new Vector3(55,293.8f,40);
	public static Vector3 myGoal2Pos= new Vector3(55,288,27.24f);
	public static Vector3 myGoal3Pos= new Vector3(55,281,52.8f);
	public static Vector3 otherGoal1Pos= new Vector3(-158.5f,297.43f,31.34f);
	public static Vector3 otherGoal2Pos= new Vector3(-158.5f,291.4f,44);
	public static Vector3 otherGoal3Pos= new Vector3(-158.5f,283.62f,18);
	public static GameObject position;
	public static Color myTeamColor;
	public static Color otherTeamColor;
	public GameObject gameStatus;
	public GameObject score1;
	public GameObject score2;
	public static float rotationSpeed = 1.7f;
	public static int colorType = 0;
	public static bool inVrMode;
	/// <summary>
	/// Static, so the ad outlives a scene reload and Start can unload the earlier one.
	/// </summary>
	public static VRAd vrAd; 
	private static Action<ShowResult> cm;
	int myOmniVirtId = 1452;

	void Start(){
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		players[0] = otherKeeper;
		players[1] = myKeeper;
		players[2] = otherChaser1;
		// The controller is used in VR or when no phone controller is assigned; otherwise the
		// phone controller takes slot 3.
		if (inVrMode || meInPhone == null) {
			players [3] = me;
		} else {
			players [3] = meInPhone;
		}
		players[4] = otherChaser2;
		players[5] = myChaser2;
		players[6] = otherChaser3;
		players[7] = myChaser3;
		players[8] = otherSeeker;
		players[9] = myChaser1;
		players[10] = mySeeker;

		timeLeftText.GetComponent<Text>().enabled = false;
		gameStatus.GetComponent<Text>().enabled = false;

		// GetInt returns 0 for a missing key, so the help meshes appear only on the first run and
		// the flag stops them after that.
		int hasPlayed = PlayerPrefs.GetInt("HasPlayed");
		if (hasPlayed == 0) {
			PlayerPrefs.SetInt("HasPlayed", 1);
			GameObject.Find("TimeHelp").GetComponent<MeshRenderer> ().enabled = true;
			GameObject.Find("PracticeHelp").GetComponent<MeshRenderer> ().enabled = true;
			GameObject.Find("StartGameHelp").GetComponent<MeshRenderer> ().enabled = true;
			GameObject.Find("TeamHelp").GetComponent<MeshRenderer> ().enabled = true;
			GameObject.Find("PositionHelp").GetComponent<MeshRenderer> ().enabled = true;
		}


		// The ad of an earlier load of the scene is still loaded.
		if (vrAd != null) {
			vrAd.Unload ();
		}
		// The new ad reports to this instance's OnAdStatusChanged, so the handler belongs to the
		// current scene.
		vrAd = new VRAd (myOmniVirtId);
		vrAd.AdStatusChanged += OnAdStatusChanged;
		vrAd.LoadAd ();
	}

	/// <summary>
	/// Completed and failed are handled the same way: clear adPlaying, cycle the camera if a Player
	/// object exists, then load a fresh ad.
	/// </summary>
	void OnAdStatusChanged() {
		if( vrAd.IsReady() ) {
		} 
		if(vrAd.IsCompleted()) {
			adPlaying = false;
			if (GameObject.Find ("Player") != null) {
				StartCoroutine (ResetCamera ());
			}
			StartCoroutine (ReloadAd ());
		} 
		if(vrAd.IsFailed()) {
			adPlaying = false;
			if (GameObject.Find ("Player") != null) {
				StartCoroutine (ResetCamera ());
			}
			StartCoroutine (ReloadAd ());
		}
	}
		
	/// <summary>
	/// Waits one frame, so the ad that raised the status change is unloaded outside its own
	/// callback before a new one is created and subscribed.
	/// </summary>
	IEnumerator ReloadAd() {
		yield return null; 
		if (vrAd != null) { 
			vrAd.Unload ();
			vrAd = null;  
		}
		vrAd = new VRAd (myOmniVirtId);
		vrAd.AdStatusChanged += OnAdStatusChanged;
		vrAd.LoadAd ();
	}

	/// <summary>
	/// Turns Player's first child off for one second, then back on, then restores the menu
	/// highlights with resetOutlines.
	/// </summary>
	IEnumerator ResetCamera() {
		yield return new WaitForSeconds(1);
		GameObject.Find ("Player").transform.GetChild (0).transform.gameObject.SetActive (false);
		yield return new WaitForSeconds(1);
		GameObject.Find ("Player").transform.GetChild (0).transform.gameObject.SetActive (true);
		resetOutlines ();
	}

	public static IPlayer getPlayerHoldingQuaffle(){
		if (index == -1) {
			return null;
		}
		return players [index];
	}

	/// <summary>
	/// Does nothing until start is true, so pausing through menu (start = false) freezes both clock
	/// and display.
	/// </summary>
	void Update () 
	{
		
		if (start) {
			if (startJustNow) {
				startJustNow = false;

				timeLeftText.SetActive(true);
				pause.SetActive(true);
				end.SetActive(true);
				timer.Reset();
				timer.Start();

				if(!practice.inPractice){
					GameObject.Find("Box001").GetComponent<AudioSource>().Play();
					GameObject.Find("Box002").GetComponent<AudioSource>().Play();
					GameObject.Find("Box003").GetComponent<AudioSource>().Play();
					GameObject.Find("Box004").GetComponent<AudioSource>().Play();
					GameObject.Find("Box005").GetComponent<AudioSource>().Play();
				}
			}
			// Any time past 1000 ms is dropped when the stopwatch restarts; for example, 1016 ms
			// elapsed takes one second off timeLeft and loses 16 ms.
			if (timer.ElapsedMilliseconds > 1000) {
				timeLeft--;
				// Clearing start stops further countdown; int.Parse needs both score texts to hold
				// plain integers.
				if (timeLeft == 0) {
					start = false;
					GameObject.Find ("Player").transform.GetChild(0).GetComponent<OutlineEffect>().lineColor1 = Color.black;
					// Slot 3 is the player this device controls, so only that player is stopped.
					players[3].getTransform().GetComponent<Rigidbody>().velocity = Vector3.zero;
					int team1Score = int.Parse (score1.GetComponent<Text> ().text);
					int team2Score = int.Parse (score2.GetComponent<Text> ().text);
					gameStatus.GetComponent<Text> ().enabled = true;
					if (team1Score > team2Score) {
						// AudioSource order on this object: 0 win, 1 loss, 2 tie, 3 the tick
						// played in the final seconds.
						GetComponents<AudioSource> () [0].Play ();
						gameStatus.GetComponent<Text> ().enabled = true;
						gameStatus.GetComponent<Text> ().text = "You Won!";
						gameStatus.GetComponent<Text> ().color = myTeamColor;
					} else if (team1Score < team2Score) {
						GetComponents<AudioSource> () [1].Play ();
						gameStatus.GetComponent<Text> ().enabled = true;
						gameStatus.GetComponent<Text> ().text = "You Lost!";
						gameStatus.GetComponent<Text> ().color = otherTeamColor;
					} else {
						GetComponents<AudioSource> () [2].Play ();
						gameStatus.GetComponent<Text> ().enabled = true;
						gameStatus.GetComponent<Text> ().text = "Its a tie!";
						gameStatus.GetComponent<Text> ().color = Color.white;
					}
				}
				// Ticks once per second from 9 down to 0, including the final second that ends the
				// match.
				if (timeLeft < 10) {
					GetComponents<AudioSource> () [3].Play ();
				}
				timer.Reset();
				timer.Start();
			}
				// For example, 75 shows as "1:15".
				string minutes = Mathf.Floor(timeLeft / 60).ToString("0");
				string seconds = Mathf.Floor(timeLeft % 60).ToString("00");
				timeLeftText.GetComponent<Text>().text = (minutes + ":" + seconds);

		}
	}
		
	/// <summary>
	/// In VR the ad is always shown; on phone it is shown only when the "video" placement is ready,
	/// and adPlaying stays false otherwise.
	/// </summary>
	public static void ShowAd() {
		// Set only where an ad starts. The VR path clears it in OnAdStatusChanged and the phone
		// path in HandleShowResult.
		if (inVrMode) {
			adPlaying = true;
			vrAd.Show( true );

		} else {
			//Unity ad code
			if (Advertisement.IsReady ("video")) {
				adPlaying = true;
				var options = new ShowOptions ();
				options.resultCallback = HandleShowResult;
				Advertisement.Show ("video", options);
			}
		}
	}

	/// <summary>
	/// Compares slots in index order and returns the first with this transform, or null when none
	/// matches; every slot must be filled, as Start does, since each is dereferenced.
	/// </summary>
	public static IPlayer getPlayer(Transform transform){
		if(players[0].getTransform()==transform){
			return players[0];
		}else if(players[1].getTransform()==transform){
			return players[1];
		}else if(players[2].getTransform()==transform){
			return players[2];
		}else if(players[3].getTransform()==transform){
			return players[3];
		}else if(players[4].getTransform()==transform){
			return players[4];
		}else if(players[5].getTransform()==transform){
			return players[5];
		}else if(players[6].getTransform()==transform){
			return players[6];
		}else if(players[7].getTransform()==transform){
			return players[7];
		}else if(players[8].getTransform()==transform){
			return players[8];
		}else if(players[9].getTransform()==transform){
			return players[9];
		}else if(players[10].getTransform()==transform){
			return players[10];
		}
		return null;
	
	}

	/// <summary>
	/// Random.Range with ints excludes 4, so draws are 0 to 3; the loop repeats until the colour
	/// differs from myTeamColor, or stops after one draw if myTeamColor is not one of the four.
	/// </summary>
	public static void setOtherTeamColors(){
		otherTeamColor = myTeamColor;
		while(otherTeamColor == myTeamColor){
			int randNum = UnityEngine.Random.Range(0,4);
			if(randNum == 0){
				otherTeamColor = Color.green;
			}else if(randNum == 1){
				otherTeamColor = Color.yellow;
			}else if(randNum == 2){
				otherTeamColor = Color.red;
			}else if(randNum == 3){
				otherTeamColor = Color.blue;
			}
		}

		// Only the team object matching the drawn colour is told it is the other team.
		if(otherTeamColor == Color.green){
			GameObject.Find("GreenTeam").GetComponent<TeamColor>().setOtherTeamColor();
		}else if(otherTeamColor == Color.yellow){
			GameObject.Find("YellowTeam").GetComponent<TeamColor>().setOtherTeamColor();
		}else if(otherTeamColor == Color.red){
			GameObject.Find("RedTeam").GetComponent<TeamColor>().setOtherTeamColor();
		}else if(otherTeamColor == Color.blue){
			GameObject.Find("BlueTeam").GetComponent<TeamColor>().setOtherTeamColor();
		}
		//Coloring score text colors the opposite of what you might think since you are actually facing the other way.
		GameObject.Find("Team 1 Score").GetComponent<Text>().color = myTeamColor;
		GameObject.Find("Team 2 Score").GetComponent<Text>().color = otherTeamColor;
	}

	/// <summary>
	/// Every result, finished, skipped or failed, clears adPlaying.
	/// </summary>
	public static void HandleShowResult( ShowResult result ) {
		switch( result ) {
		case ShowResult.Finished:
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
		adPlaying = false;
	}

	/// <summary>
	/// Clears every menu outline and bold-italic style, then highlights the current position (0
	/// Seeker, 1 Chaser, 2 Keeper) and the team whose colour equals myTeamColor; the static
	/// position must be set first.
	/// </summary>
	public static void resetOutlines(){
		GameObject menu1 = GameObject.Find ("Menu");
		menu1.transform.Find ("Seeker").GetComponent<Outline> ().enabled = false;
		menu1.transform.Find ("Seeker").GetComponent<TextMesh> ().fontStyle = FontStyle.Bold;
		menu1.transform.Find ("Chaser").GetComponent<Outline> ().enabled = false;
		menu1.transform.Find ("Chaser").GetComponent<TextMesh> ().fontStyle = FontStyle.Bold;
		menu1.transform.Find ("Keeper").GetComponent<Outline> ().enabled = false;
		menu1.transform.Find ("Keeper").GetComponent<TextMesh> ().fontStyle = FontStyle.Bold;
		menu1.transform.Find ("GreenTeam").GetComponent<Outline> ().enabled = false;
		menu1.transform.Find ("YellowTeam").GetComponent<Outline> ().enabled = false;
		menu1.transform.Find ("RedTeam").GetComponent<Outline> ().enabled = false;
		menu1.transform.Find ("BlueTeam").GetComponent<Outline> ().enabled = false;
		// These three menu entries are optional, and their outlines are cleared only in VR mode
		// and when they exist.
		if (menu1.transform.Find ("RatingMenu") != null && inVrMode) {
			menu1.transform.Find ("RatingMenu").GetComponent<Outline> ().enabled = false;
		}
		if (menu1.transform.Find ("OtherGamesMenu") != null && inVrMode) {
			menu1.transform.Find ("OtherGamesMenu").GetComponent<Outline> ().enabled = false;
		}
		if (menu1.transform.Find ("HelpMenu") != null && inVrMode) {
			menu1.transform.Find ("HelpMenu").GetComponent<Outline> ().enabled = false;
		}
		menu1.transform.Find ("BackToMenu").GetComponent<Outline> ().enabled = false;
		if (position.GetComponent<position> ().positionNum == 0) {
			menu1.transform.Find ("Seeker").GetComponent<Outline> ().enabled = true;
			menu1.transform.Find ("Seeker").GetComponent<TextMesh> ().fontStyle = FontStyle.BoldAndItalic;
		} else if (position.GetComponent<position> ().positionNum == 1) {
			menu1.transform.Find ("Chaser").GetComponent<Outline> ().enabled = true;
			menu1.transform.Find ("Chaser").GetComponent<TextMesh> ().fontStyle = FontStyle.BoldAndItalic;
		} else if (position.GetComponent<position> ().positionNum == 2) {
			menu1.transform.Find ("Keeper").GetComponent<Outline> ().enabled = true;
			menu1.transform.Find ("Keeper").GetComponent<TextMesh> ().fontStyle = FontStyle.BoldAndItalic;
		}
		if (myTeamColor == Color.green) {
			menu1.transform.Find ("GreenTeam").GetComponent<Outline> ().enabled = true;
		} else if (myTeamColor == Color.yellow) {
			menu1.transform.Find ("YellowTeam").GetComponent<Outline> ().enabled = true;
		} else if (myTeamColor == Color.red) {
			menu1.transform.Find ("RedTeam").GetComponent<Outline> ().enabled = true;
		} else if (myTeamColor == Color.blue) {
			menu1.transform.Find ("BlueTeam").GetComponent<Outline> ().enabled = true;
		}
	}
}
