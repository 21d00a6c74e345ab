/*
 * Runs the countdown that starts a full match. Start hides both score texts. While the pointer
 * stays on the button, Update keeps calling InRange, which lowers num once per elapsed second
 * until it hits zero. At zero it sets player and quaffle visibility for the chosen position, shows
 * the scores, clears the tutorial text, reads the match length from TimeText, hides TimeStuff and
 * this button, and sets main.timeLeft and main.start. notInRange and startOver put the "Start
 * Game" label back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using cakeslice;
using OmniVirt;

public class startButton: MonoBehaviour {

    public GameObject text;
    bool inRange;
    TextMesh starting;
    public GameObject TimeStuff;
    int num = 4;
    System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();

	// Use this for initialization
	void Start () {
        starting = text.GetComponent<TextMesh>();
        GameObject.Find("Team 1 Score").GetComponent<Text>().enabled = false;
        GameObject.Find("Team 2 Score").GetComponent<Text>().enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (inRange == true)
        {
            InRange();
        }
    }

    public void OnMouseDown()
    {
        InRange();
    }

    public void InRange()
    {
        // While an ad plays nothing happens, so num keeps its value.
        if (main.adPlaying == false)
        {
            gameObject.transform.GetComponent<TextMesh>().color = Color.white;
            inRange = true;
            if (num == 4)
            {
                starting.text = "Starting in 3";
            }
            else
            {
                starting.text = "Starting in " + num;
            }
			// The stopwatch runs from construction, so after a long idle the first gaze lowers num
			// at once; 4 still displays as 3.
			if(timer.ElapsedMilliseconds > 1000)
            {
                num--;
                timer.Reset();
                timer.Start();
                gameObject.transform.GetComponent<AudioSource>().Play();

            }
			if (num == 0)
			{
                // For positionNum 0, players[9] is shown, players[10] is hidden and the quaffle
                // outline is turned off. Other positions turn the outline on if a quaffle exists.
                if (main.position.GetComponent<position>().positionNum == 0)
                {
                    main.players[9].getTransform().GetComponent<IPlayer>().setVisible(true);
                    main.players[10].getTransform().GetComponent<IPlayer>().setVisible(false);
                    GameObject.Find("quaffle").GetComponent<Outline>().enabled = false;
                }
                else
                {
                    GameObject quaffle = GameObject.Find("quaffle");
                    if(quaffle == null)
                    {
                        Debug.Log("quaffle is null");
                    }
                    if(quaffle != null)
                    {
                        quaffle.GetComponent<Outline>().enabled = true;
                    }
                }
                GameObject.Find("Team 1 Score").GetComponent<Text>().enabled = true;
                GameObject.Find("Team 2 Score").GetComponent<Text>().enabled = true;
                Debug.Log("4");
                main.setOtherTeamColors();
				
				
				if (GameObject.Find("GvrReticlePointer") != null)
				{
					GameObject.Find("GvrReticlePointer").GetComponent<MeshRenderer>().enabled = false;
                }

                //set turtorial text to nothing
                GameObject.Find("TurtorialText").GetComponent<TextMesh>().text = string.Empty;

                //time
                float mins = int.Parse(GameObject.Find("TimeText").GetComponent<TextMesh>().text.Substring(0, 1)) * 60;
                // TimeText is read as one minute digit, a separator and two second digits, so
                // "3:45" gives 180 + 45 = 225 for main.timeLeft. Any other layout makes Substring
                // or int.Parse throw.
                float seconds = int.Parse(GameObject.Find("TimeText").GetComponent<TextMesh>().text.Substring(2, 2));
                GameObject.Find("AgainText").GetComponent<Outline>().enabled = false;
                // Deactivating this object stops its Update, so InRange is not called again after
                // the start; startOver reactivates it.
                gameObject.transform.gameObject.SetActive(false);
                TimeStuff.SetActive(false);
                main.timeLeft = mins + seconds;
                main.start = true;
                GameObject.Find("MyTimeText").GetComponent<Text>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Cancels the countdown when the pointer leaves and restores the label.
    /// </summary>
    public void notInRange()
    {
        gameObject.transform.GetComponent<TextMesh>().color = Color.white;
        inRange = false;
        num = 4;
        starting.text = "Start Game";
    }


    public void startOver()
    {
        gameObject.transform.GetComponent<TextMesh>().color = Color.white;
        num = 4;
        gameObject.transform.gameObject.SetActive(true);
        inRange = false;
        starting.text = "Start Game";
    }
}
