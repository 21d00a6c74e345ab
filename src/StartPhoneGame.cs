/*
 * Chooses the phone game: Start skips straight to PhoneLoadGame when the saved StartChoice is
 * "Phone", and onClick saves that choice only when the SaveChoice toggle is on, then plays a
 * sound, enlarges the button and loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartPhoneGame : MonoBehaviour {

    // Use this for initialization
    void Start () {
        if(PlayerPrefs.GetString("StartChoice") == "Phone")
        {
            LoadScene();
        }

    }

    // Update is called once per frame
    void Update () {
		
	}

    public void onClick()
    {
        if(GameObject.Find("SaveChoice").GetComponent<Toggle>().isOn == true)
        {
            PlayerPrefs.SetString("StartChoice", "Phone");
        }

        gameObject.transform.GetComponent<AudioSource>().Play();
        gameObject.transform.localScale = gameObject.transform.localScale * 1.2f;
        LoadScene();
    }
    void LoadScene()
    {
        // The flag is cleared before the scene change, so it is already false when PhoneLoadGame
        // loads.
        main.inVrMode = false;
        SceneManager.LoadScene("PhoneLoadGame");
    }
}
