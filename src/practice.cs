/*
 * Runs a gaze- or click-triggered countdown that starts a practice round, then strips the scene
 * down to the chosen position. While the pointer stays on the text, Update keeps calling InRange,
 * which lowers num once per elapsed second until it hits zero. At zero it shows the scores, hides
 * the TimeStuff children, sets main.timeLeft and main.start, raises the static inPractice and
 * calls setUp. setUp hides the unneeded players and ball for positionNum 0, 1 or 2 and shows an
 * instruction message that Update hides after six seconds; startOver undoes all of this.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class practice : MonoBehaviour {

    public GameObject text;
    bool inRange;
    TextMesh starting;
    public GameObject TimeStuff;
    /// <summary>
    /// A value of 4 means no second has passed yet, so the first text shown is still "Starting in
    /// 3"; reaching 0 triggers the start.
    /// </summary>
    int num = 4;
    /// <summary>
    /// Started at construction, so if more than a second has passed before the first gaze, that
    /// first InRange call lowers num to 3 at once.
    /// </summary>
    System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();
    /// <summary>
    /// Static so other scripts can see a practice round is running; snitch uses it to pick the
    /// second AudioSource on the goal objects.
    /// </summary>
    public static bool inPractice = false;
    public GameObject snitch;
    public GameObject quaffle;
    public GameObject gameStatus;
    /// <summary>
    /// Also started at construction, so Update hides gameStatus after the first 6000 ms even before
    /// any practice begins.
    /// </summary>
    System.Diagnostics.Stopwatch gameStatusTimer = System.Diagnostics.Stopwatch.StartNew();


    // Use this for initialization
    void Start () {
        starting = text.GetComponent<TextMesh> ();
    }
    // Update is called once per frame
    void Update () {
        // Keeps the countdown ticking every frame after a gaze or click, until notInRange or the
        // start clears the flag.
        if (inRange == true)
        {
            InRange();
        }

        if (gameStatusTimer.ElapsedMilliseconds > 6000)
        {
            gameStatus.GetComponent<Text>().fontSize = 30;
            gameStatus.GetComponent<Text>().color = Color.white;
            gameStatus.GetComponent<Text>().enabled = false;
            // Reset followed by Stop leaves the stopwatch at zero and halted, so this block runs
            // once per message until setUp starts it again.
            gameStatusTimer.Reset();
            gameStatusTimer.Stop();
        }

    }

    public void OnMouseDown()
    {
        InRange();
    }

    public void InRange()
    {
        // While main.adPlaying is true nothing happens, so the countdown pauses without resetting
        // num.
        if (main.adPlaying == false)
        {
            gameObject.transform.GetComponent<TextMesh>().color = Color.white;
            inRange = true;
            // The text is emptied when the round starts, so later calls leave it blank instead of
            // showing the countdown again.
            if (starting.text != string.Empty)
            {
                if (num == 4)
                {
                    starting.text = "Starting in 3";
                }
                else
                {
                    starting.text = "Starting in " + num;
                }

            }
            // Each time more than 1000 ms has passed, num drops by one and a tick plays; from 3 it
            // reaches 0 after about three more seconds.
            if (timer.ElapsedMilliseconds > 1000)
            {
                num--;
                timer.Reset();
                timer.Start();
                gameObject.transform.GetComponent<AudioSource>().Play();

            }
            // inRange is cleared here so Update stops calling InRange once the round begins; setUp
            // runs last, after the TimeStuff children are hidden.
            if (num == 0)
            {
                if (GameObject.Find("GvrReticlePointer") != null)
                {
                    GameObject.Find("GvrReticlePointer").GetComponent<MeshRenderer>().enabled = false;
                }
                GameObject.Find("Team 1 Score").GetComponent<Text>().enabled = true;
                GameObject.Find("Team 2 Score").GetComponent<Text>().enabled = true;
                main.setOtherTeamColors();
                starting.text = string.Empty;
                SetTimeStuffVisible(false);
                main.timeLeft = 6000;
                main.start = true;
                inRange = false;
                inPractice = true;
                setUp();
                
            }
        }
    }


    /// <summary>
    /// Shows a smaller, half-transparent instruction and restarts its six-second timer. positionNum
    /// 0 keeps only players[3] visible and hides the quaffle, 1 keeps players[0] and players[3] and
    /// hides the snitch, and 2 keeps players 2, 3, 4 and 6 and hides the snitch. Any other
    /// positionNum changes only the message styling.
    /// </summary>
    public void setUp()
    {

        gameStatus.GetComponent<Text>().enabled = true;
        gameStatus.GetComponent<Text>().fontSize = 20;
        gameStatus.GetComponent<Text>().color = new Color(1f, 1f, 1f, .5f);
        gameStatusTimer.Reset();
        gameStatusTimer.Start();

        if(main.position.GetComponent<position>().positionNum == 0)
        {
            for (int x = 0; x < main.players.Length; x++)
            {
                if(x != 3)
                {
                    main.players[x].setVisible(false);
                }
            }
            quaffle.GetComponent<MeshRenderer>().enabled = false;
            quaffle.GetComponent<cakeslice.Outline>().enabled = false;
            // The VR and phone texts differ only in how the action is triggered.
            if (main.inVrMode == true)
            {
                gameStatus.GetComponent<Text>().text = "Catch the snitch\nHold down the button";
            }
            else
            {
                gameStatus.GetComponent<Text>().text = "Catch the snitch\nUse the boost button";
            }

        }
        else if (main.position.GetComponent<position>().positionNum == 1)//chaser
        {
            for (int x = 0; x < main.players.Length; x++)
            {
                if (x != 3 && x != 0)
                {
                    main.players[x].setVisible(false);
                }
            }
            snitch.GetComponent<MeshRenderer>().enabled = false;
            // The snitch shows a mesh under each of its first two children as well as its own, so
            // all three renderers are disabled; startOver re-enables the same three.
            snitch.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            snitch.transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            if (main.inVrMode == true)
            {
                gameStatus.GetComponent<Text>().text = "1)Run into the ball\n2)Tap the screen when you see a\ntarget in the goal";
            }
            else
            {
                gameStatus.GetComponent<Text>().text = "1)Run into the ball\n2)Hit the throw button to pass\nand score";
            }
            
        }
        else if (main.position.GetComponent<position>().positionNum == 2)//keeper
        {
            // Keeper keeps players 2, 3, 4 and 6 visible.
            for (int x = 0; x < main.players.Length; x++)
            {
                if (x != 2 && x != 3 && x != 4 && x != 6)
                {
                    main.players[x].setVisible(false);
                }
            }
            snitch.GetComponent<MeshRenderer>().enabled = false;
            snitch.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            snitch.transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            if (main.inVrMode == true)
            {
                gameStatus.GetComponent<Text>().text = "1)Block the goal\n2)Tap the screen to throw";
            }
            else
            {
                gameStatus.GetComponent<Text>().text = "1)Block the goal\n2)Tap the throw button\nafter you have the ball";
            }
            
        }


    }

    /// <summary>
    /// Cancels the countdown when the pointer leaves by clearing inRange and resetting num to 4;
    /// the label returns to "Practice" only if not empty, so a running round keeps it blank.
    /// </summary>
    public void notInRange()
    {
        gameObject.transform.GetComponent<TextMesh>().color = Color.white;
        inRange = false;
        num = 4;
        if (starting.text != string.Empty)
        {
            starting.text = "Practice";
        }
    }

    /// <summary>
    /// Restores the state from before the countdown: message back to 30 pt, white and hidden,
    /// inPractice false, num 4, and every player, the quaffle and the snitch parts visible again
    /// whatever the position, with the TimeStuff children re-enabled.
    /// </summary>
    public void startOver()
    {
        gameStatus.GetComponent<Text>().fontSize = 30;
        gameStatus.GetComponent<Text>().color = Color.white;
        gameStatus.GetComponent<Text>().enabled = false;
        inPractice = false;
        starting.color = Color.white;
        num = 4;
        gameObject.transform.gameObject.SetActive(true);
        inRange = false;
        starting.text = "Practice";
        for (int x = 0; x < main.players.Length; x++)
        {
            main.players[x].setVisible(true);
        }
        quaffle.GetComponent<MeshRenderer>().enabled = true;
        quaffle.GetComponent<cakeslice.Outline>().enabled = true;
        snitch.GetComponent<MeshRenderer>().enabled = true;
        snitch.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        snitch.transform.GetChild(1).GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        SetTimeStuffVisible(true);
    }
    /// <summary>
    /// Toggles rendering and hit-testing of TimeStuff's children and grandchildren while leaving
    /// the objects active. Each direct child needs a MeshRenderer, since it is used without a null
    /// check; colliders, sprites and canvases are optional.
    /// </summary>
    void SetTimeStuffVisible(bool status)
    {
        for (int x = 0; x < TimeStuff.transform.childCount; x++)
        {
            TimeStuff.transform.GetChild(x).GetComponent<MeshRenderer>().enabled = status;
            if (TimeStuff.transform.GetChild(x).GetComponent<BoxCollider>() != null)
            {
                TimeStuff.transform.GetChild(x).GetComponent<BoxCollider>().enabled = status;
            }
            if (TimeStuff.transform.GetChild(x).GetComponent<MeshCollider>() != null)
            {
                TimeStuff.transform.GetChild(x).GetComponent<MeshCollider>().enabled = status;
            }
            // Outlines are only ever switched off here; passing true leaves them disabled.
            if (TimeStuff.transform.GetChild(x).GetComponent<cakeslice.Outline>() != null && status == false)
            {

                TimeStuff.transform.GetChild(x).GetComponent<cakeslice.Outline>().enabled = status;
            }
            for (int y = 0; y < TimeStuff.transform.GetChild(x).childCount; y++)
            {
                if (TimeStuff.transform.GetChild(x).GetChild(y).GetComponent<MeshRenderer>() != null)
                {
                    TimeStuff.transform.GetChild(x).GetChild(y).GetComponent<MeshRenderer>().enabled = status;
                }
                if (TimeStuff.transform.GetChild(x).GetChild(y).GetComponent<SpriteRenderer>() != null)
                {
                    TimeStuff.transform.GetChild(x).GetChild(y).GetComponent<SpriteRenderer>().enabled = status;
                }
                if (TimeStuff.transform.GetChild(x).GetChild(y).GetComponent<MeshCollider>() != null)
                {
                    TimeStuff.transform.GetChild(x).GetChild(y).GetComponent<MeshCollider>().enabled = status;
                }
                if (TimeStuff.transform.GetChild(x).GetChild(y).GetComponent<Canvas>() != null)
                {
                    TimeStuff.transform.GetChild(x).GetChild(y).GetComponent<Canvas>().enabled = status;
                }
            }
        }
    }



}
