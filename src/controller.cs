using UnityEngine;
using System.Diagnostics;

/// <summary>
/// The local player in VR, slot 3 of main.players: flies where the user looks, faster while the
/// screen is held, and with the ball throws it on a tap while a pass target is shown. Catching and
/// the outline are done by the AIPlayer of type 3 on the same model.
/// </summary>
public class controller : MonoBehaviour, IPlayer {

	public float speed = 10f;
	public float boostSpeed = 20f;
	public GameObject heldBall;
	public GameObject thrownBall;
	public bool dontCatch = false;
	Vector3 spawnPoint;
	Stopwatch timer = Stopwatch.StartNew();

	void Start () {
		spawnPoint = transform.position;
	}

	void Update () {
		// Cleared after 2 s, as a chaser's is.
		if (timer.ElapsedMilliseconds > 2000) {
			dontCatch = false;
		}
		// Child 0 is the camera, turned by the user's head.
		Vector3 look = transform.GetChild(0).forward;
		if (main.start) {
			GetComponent<Rigidbody>().velocity = look * (boosting() ? boostSpeed : speed);
		} else {
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		if (throwing() && main.start && main.index == 3) {
			throwBall(look);
		}
	}

	protected virtual bool boosting () {
		return Input.touchCount > 0;
	}

	protected virtual bool throwing () {
		return Input.GetMouseButtonDown(0) && myTeamPlayerTarget.inRange;
	}

	void throwBall (Vector3 look) {
		main.index = -1;
		heldBall.SetActive(false);
		thrownBall.SetActive(true);
		thrownBall.transform.position = heldBall.transform.position;
		thrownBall.GetComponent<Rigidbody>().velocity = look * 100f;
		AIPlayer.MyTeamThrewBall = true;
		dontCatchNow();
	}

	public void startOver () {
		transform.position = spawnPoint;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	public Transform getTransform () {
		return transform;
	}

	public void setHeldBall (bool active) {
		heldBall.SetActive(active);
	}

	public int getMyType () {
		return 3;
	}

	public void dontCatchNow () {
		dontCatch = true;
		timer.Reset();
		timer.Start();
	}

	public void playHit () {
		GetComponents<AudioSource>()[1].Play();
	}

	public void setVisible (bool status) {
		GetComponent<AIPlayer>().setVisible(status);
	}
}
