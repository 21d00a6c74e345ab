using UnityEngine;

public class menu : MonoBehaviour {
	public int type;//1 - pause, 2 - play, 3 - end
	public GameObject other;//pause and play show each other
	private bool pauseInRange = false;
	private bool playInRange = false;
	private bool endInRange = false;
	// Use this for initialization
	void Start () {
		// Each button starts hidden; main shows pause and end when a match starts.
		this.transform.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(type == 1){
			if (pauseInRange) {

				// touchCount is above zero on every frame a finger is down, not just the first.
				if (Input.GetMouseButtonDown (0) || Input.touchCount > 0) {
					this.transform.gameObject.SetActive(false);
					other.SetActive(true);
					main.start = false;
				}
			}
		}else if(type == 2){
			if (playInRange) {

				if (Input.GetMouseButtonDown (0) || Input.touchCount > 0) {
					this.transform.gameObject.SetActive(false);
					other.SetActive(true);
					main.start = true;
				}
			}
		} else if(type==3){
			if (endInRange) {
				
				if (Input.GetMouseButtonDown (0) || Input.touchCount > 0) {
					GameObject.Find("AgainText").GetComponent<StartOver> ().startOverMethod();
				}
			}
		}

	}

	public void InRange () {
		if(type==1){
			pauseInRange = true;
		}else if(type == 2){
			playInRange = true;
		}else if(type==3){
			endInRange = true;
		}

		// Moves the button 2 units toward the camera. NotInRange moves it back, so the calls must
		// alternate, and the camera must face the same way for the button to return to its spot.
		this.transform.position += Camera.main.transform.forward * -2;
	}

	public void NotInRange () {
		if(type==1){
			pauseInRange = false;
		}else if(type == 2){
			playInRange = false;
		}else if(type==3){
			endInRange = false;
		}

		this.transform.position += Camera.main.transform.forward * 2;

	}
}
