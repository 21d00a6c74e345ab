/*
 * Launches the quaffle upward once per round: Start records its spawn point and hides its outline,
 * Update applies one upward force as soon as main.start is set, and startOver puts it back and
 * re-arms the launch.
 */
using UnityEngine;

public class thrownQuaffle : MonoBehaviour {
    public bool thrown;
    Vector3 spawnPoint;
    public GameObject light;
    // Use this for initialization
    void Start () {
        spawnPoint = transform.position;
        gameObject.transform.GetComponent<cakeslice.Outline>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

        if (main.start == true && thrown == false)
        {
            if (main.position.GetComponent<position>().positionNum != 0)
            {
                gameObject.transform.GetComponent<cakeslice.Outline>().enabled = true;
            }
            thrown = true;
            transform.gameObject.GetComponent<Rigidbody>().AddForce(0, 2000, 0);
        }
    }
    public void startOver()
    {
        transform.position = spawnPoint;
        transform.rotation = new Quaternion();
        thrown = false;
        // Velocity is zeroed so the next launch starts from rest at the spawn point.
        transform.GetComponent<Rigidbody>().velocity = Vector3.zero;

    }
}
