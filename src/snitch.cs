/*
 * Flies the snitch between random waypoints inside a box once main.start is set, and moves it to a
 * random spot at the start of each round and after every catch. OnCollisionEnter decides who
 * scored from the selected position and the catcher's type. A catch credited to score1 adds
 * snitchPoints, and when positionNum is 0 it also shows a "+N points" message that Update hides
 * after four seconds. A type 8 catch credits score2, and any hit by a non-player sends the snitch
 * backwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class snitch : MonoBehaviour
{
    private Vector3 pos;
    private Vector3 spawnPos;
    System.Random rand = new System.Random();
    int xMin = -131;
    int xMax = 36;
    int yMin = 263;
    int yMax = 340;
    int zMin = -9;
    int zMax = 88;
    public float speed = 1000;
    bool snitchCaught;
    /// <summary>
    /// Only read while snitchCaught is true, after a catch has restarted it.
    /// </summary>
    System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();
    /// <summary>
    /// True until the first Update after main.start; startOver sets it again so the next round also
    /// begins from a random spot.
    /// </summary>
    public GameObject gameStatus;bool startJustNow = true;
    public GameObject score1;
    public GameObject score2;
    public int snitchPoints = 15;
    // Use this for initialization
    void Start()
    {
        spawnPos = transform.position;
        newPos();
    }

    // Update is called once per frame
    void Update()
    {
        if (main.start == true)
        {
            // Runs once per round, moving the snitch from its spawn point to a random spot inside
            // the box.
            if(startJustNow == true)
            {
                setToRandomSpot();
                startJustNow = false;
            }

            // Hides the catch message 4000 ms after the catch; clearing snitchCaught makes this
            // happen only once.
            if(timer.ElapsedMilliseconds > 4000 && snitchCaught == true)
            {
                gameStatus.GetComponent<Text>().enabled = false;
                snitchCaught = false;
            }

            if (Vector3.Distance(transform.position, pos) < 2)
            {
                newPos();
            }
            else if (pos.x > xMin && pos.x < xMax && pos.y > yMin && pos.y < yMax && pos.z > zMin && pos.z < zMax)
            {
                // The snitch snaps to face the waypoint rather than easing toward it, then moves
                // at speed units per second.
                transform.LookAt(pos);
                transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
            }
            else
            {
                newPos();
            }
        }


    }

    void OnCollisionEnter(Collision collision)
    {

        if (collision.transform.tag == "Player")
        {
            // The first case is a type 3 catcher while positionNum is 0. The second is an active
            // seeker component of type 10 under any other position, so a seeker hidden through
            // setVisible(false) cannot score here.
            if ((main.position.GetComponent<position>().positionNum == 0 && main.getPlayer(collision.transform).getMyType() == 3) || (main.position.GetComponent<position>().positionNum != 0 && collision.transform.GetComponent<seeker>() != null && collision.transform.GetComponent<seeker>().isActive == true && main.getPlayer(collision.transform).getMyType() == 10))
            {
                if (main.position.GetComponent<position>().positionNum == 0)
                {
                    gameStatus.GetComponent<Text>().enabled = true;
                    gameStatus.GetComponent<Text>().text = "+" + snitchPoints + " points";
                }
                timer.Reset();
                timer.Start();
                snitchCaught = true;
                setToRandomSpot();
                // In practice the second AudioSource on each object plays instead of the first, so
                // each object needs two sources.
                if(practice.inPractice == false)
                {
                    GameObject.Find("Box003").GetComponent<AudioSource>().Play();
                    GameObject.Find("Box002").GetComponent<AudioSource>().Play();
                }
                else
                {
                    GameObject.Find("Box003").GetComponents<AudioSource>()[1].Play();
                    GameObject.Find("Box002").GetComponents<AudioSource>()[1].Play();
                }
                Text scoreText = score1.GetComponent<Text>();
                // The score text must hold a plain integer or int.Parse throws; "30" with 15
                // points becomes "45".
                int score = int.Parse(scoreText.text);
                score = score + snitchPoints;
                scoreText.text = string.Empty + score;

            }
            else if (main.getPlayer(collision.transform).getMyType() == 8)
            {
             
                // A type 8 catch credits score2 instead, with no message and no change to the
                // message timer or snitchCaught.
                setToRandomSpot();
                if (practice.inPractice == false)
                {
                    GameObject.Find("Box001").GetComponent<AudioSource>().Play();
                    GameObject.Find("Box004").GetComponent<AudioSource>().Play();
                    GameObject.Find("Box005").GetComponent<AudioSource>().Play();
                }
                else
                {
                    GameObject.Find("Box001").GetComponents<AudioSource>()[1].Play();
                    GameObject.Find("Box004").GetComponents<AudioSource>()[1].Play();
                    GameObject.Find("Box005").GetComponents<AudioSource>()[1].Play();
                }
                Text scoreText = score2.GetComponent<Text>();
                int score = int.Parse(scoreText.text);
                score = score + snitchPoints;
                scoreText.text = string.Empty + score;

            }
        }
        else
        {
            // Any non-player hit retargets 15 units behind the current facing, so the snitch backs
            // away from what it struck.
            pos = transform.position + (transform.forward * -15);
        }
    }
    /// <summary>
    /// Same unclamped draw within 60 units as seeker's; out-of-box results are replaced by Update
    /// on the next frame.
    /// </summary>
    void newPos()
    {
        int range = 60;
        int x = rand.Next((int)transform.position.x - range, (int)transform.position.x + range);
        int y = rand.Next((int)transform.position.y - range, (int)transform.position.y + range);
        int z = rand.Next((int)transform.position.z - range, (int)transform.position.z + range);
        pos = new Vector3(x, y, z);
    }
    public void startOver()
    {
        startJustNow = true;
        transform.position = spawnPos;
    }

    /// <summary>
    /// Unlike newPos, this draws directly inside the bounds (upper bounds exclusive) and moves the
    /// snitch there, leaving the waypoint unchanged.
    /// </summary>
    void setToRandomSpot()
    {
        int x = rand.Next(xMin, xMax);
        int y = rand.Next(yMin, yMax);
        int z = rand.Next(zMin, zMax);
        transform.position = new Vector3(x, y, z);

    }

}
