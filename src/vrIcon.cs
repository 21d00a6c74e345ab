/*
 * Shows a larger icon while the pointer rests on this sprite. A click or touch in that state
 * returns to the first scene with StartChoice set to "backToMenu".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class vrIcon : MonoBehaviour
{
    bool inRange;
    public GameObject biggerVr;
    private bool vrMode = true;
    public GameObject canvas;
    System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();

    // Use this for initialization
    void Start()
    {
        biggerVr.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (inRange == true)
        {
            if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
            {
                // A touch stays counted for several frames, so the 700 ms gap keeps one press from
                // firing switchMode repeatedly; the timer runs from construction.
                if (timer.ElapsedMilliseconds > 700)
                {
                    switchMode();
                    timer.Reset();
                    timer.Start();
                }
            }
        }
    }

    public void InRange()
    {

        // The small sprite is hidden while the larger one shows, and notInRange swaps them back.
        biggerVr.SetActive(true);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        inRange = true;
    }

    public void notInRange()
    {
        biggerVr.SetActive(false);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        inRange = false;
    }
    /// <summary>
    /// Back to the choice screen, where StartVRGame unticks the saved choice.
    /// </summary>
    public void switchMode()
    {
        PlayerPrefs.SetString("StartChoice", "backToMenu");
        SceneManager.LoadScene(0);
    }
}
