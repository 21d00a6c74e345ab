/*
 * Chooses the VR game: Start forces landscape, jumps straight to VRLoadGame when the saved
 * StartChoice is "VR", and unticks SaveChoice when it is "backToMenu". onClick saves "VR" only
 * when that toggle is on, then plays a sound, enlarges the button and loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartVRGame : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

        Screen.orientation = ScreenOrientation.LandscapeLeft;
        if (PlayerPrefs.GetString("StartChoice") == "VR")
        {
            LoadScene();
        }
        else if (PlayerPrefs.GetString("StartChoice") == "backToMenu")
        {
            // Once it is unticked, the next click leaves StartChoice at "backToMenu" unless the
            // player ticks the toggle again.
            GameObject.Find("SaveChoice").GetComponent<Toggle>().isOn = false;
        }
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void onClick()
    {
        if (GameObject.Find("SaveChoice").GetComponent<Toggle>().isOn == true)
        {
            PlayerPrefs.SetString("StartChoice", "VR");
        }
        gameObject.transform.GetComponent<AudioSource>().Play();
        gameObject.transform.localScale = gameObject.transform.localScale * 1.2f;
        LoadScene();
    }

    void LoadScene()
    {
        main.inVrMode = true;
        SceneManager.LoadScene("VRLoadGame");
    }
}
