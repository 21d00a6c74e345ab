/*
 * Flies a player toward random waypoints inside a fixed box and switches to chasing the snitch
 * when it is close. Start records the spawn pose and picks a first waypoint. Once main.start is
 * set, Update steers with a slerped rotation and MoveTowards, replacing the waypoint when it is
 * reached or out of bounds. Touching the snitch ends the chase speed boost, while other collisions
 * pick a new waypoint; the IPlayer members let other scripts reset, identify, hide and sound the
 * player.
 */
using UnityEngine;
using System;

public class seeker : MonoBehaviour, IPlayer
{
    private Vector3 pos;
    private Vector3 spawnPos;
    private Quaternion spawnRotation;
    GameObject snitch;
    bool afterSnitch;
    System.Random rand = new System.Random();
    /// <summary>
    /// A waypoint is followed only while it lies strictly inside these bounds; otherwise Update
    /// replaces it on the next frame.
    /// </summary>
    int xMin = -131;
    int xMax = 36;
    int yMin = 256;
    int yMax = 340;
    int zMin = -9;
    int zMax = 88;
    public float speed = 15;
    public int type = 0;
    bool startJustNow = true;
    /// <summary>
    /// True until the snitch is first sighted; it makes the +5 speed boost apply once per chase and
    /// come off once on contact.
    /// </summary>
    bool firstLook = true;
    public bool isActive = true;

    void Start()
    {
        if (type == 10)
        {
            transform.GetChild(1).GetComponent<Renderer>().enabled = false;
        }

        snitch = GameObject.Find("snitch");
        spawnPos = transform.position;
        spawnRotation = transform.rotation;
        newPos();
    }

    // Update is called once per frame
    void Update()
    {

        if (main.start == true)
        {
            if (startJustNow == true)
            {
                startJustNow = false;
            }
            // Vector3.Angle compares the two positions as vectors from the world origin. If that
            // angle is under 17 and the distance is under 13, the snitch's position becomes the
            // waypoint and is refreshed every frame.
            if (Vector3.Angle(snitch.transform.position, transform.position) < 17 && Vector3.Distance(snitch.transform.position, transform.position) < 13)
            {
                if(firstLook == true)
                {

                    transform.GetComponent<Animator>().SetBool("Reach", true);
                    // With the default speed, 15 becomes 20 while reaching and returns to 15 when
                    // OnCollisionEnter meets the snitch.
                    speed = speed + 5;
                    firstLook = false;
                }
                pos = snitch.transform.position;
            }
            // Coming within 2 units of the waypoint counts as arriving.
            if (Vector3.Distance(transform.position, pos) < 2)
            {
                newPos();
            }
            else if (pos.x > xMin && pos.x < xMax && pos.y > yMin && pos.y < yMax && pos.z > zMin && pos.z < zMax)
            {
                Quaternion rot = Quaternion.LookRotation(pos - transform.position);
                // Rotation eases toward the target while position moves at a constant speed, so
                // the heading can lag behind the movement.
                transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 2f);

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
        // Only an active seeker ends the chase on touching the snitch; a hidden one, or any other
        // hit, just gets a new waypoint.
        if (collision.transform.name == "snitch" && isActive == true)
        {
            if (firstLook == false)
            {
                speed = speed - 5;
            }
            firstLook = true;
            transform.GetComponent<Animator>().SetBool("Reach", false);
        }
        else
        {
            newPos();
        }
    }
    /// <summary>
    /// Draws integers within 60 of the current position on each axis (upper bound exclusive), so x
    /// = 10 gives -50 to 69. The result is not clamped, so Update may reject it and draw again.
    /// </summary>
    void newPos()
    {
        int range = 60;
        int x = rand.Next((int)transform.position.x - range, (int)transform.position.x + range);
        int y = rand.Next((int)transform.position.y - range, (int)transform.position.y + range);
        int z = rand.Next((int)transform.position.z - range, (int)transform.position.z + range);
        pos = new Vector3(x, y, z);
    }

    /// <summary>
    /// Restores the spawn pose from Start; the waypoint, speed and Reach state keep their current
    /// values.
    /// </summary>
    public void startOver()
    {
        transform.position = spawnPos;
        transform.rotation = spawnRotation;
        startJustNow = true;
    }
    public Transform getTransform()
    {
        return transform;
    }

    public void setHeldBall(bool active)
    {
    }

    public int getMyType()
    {
        return type;
    }

    public void dontCatchNow()
    {
    }
    public void playHit()
    {
        // Plays the second AudioSource, so the object needs at least two.
        transform.GetComponents<AudioSource>()[1].Play();
    }

    /// <summary>
    /// Hides the player by disabling colliders and renderers rather than deactivating it, so Update
    /// keeps running; isActive tells snitch whether this seeker can still catch it. Eyes and
    /// Eyelashes are optional, while the other named children must exist; with exactly 11 children,
    /// the eleventh child's sprite and sphere collider are toggled too.
    /// </summary>
    public void setVisible(bool status)
    {
        isActive = status;
        transform.GetComponent<CapsuleCollider>().enabled = status;
        transform.Find("Broom").gameObject.SetActive(status);

        transform.Find("Bottoms").GetComponent<SkinnedMeshRenderer>().enabled = status;
        transform.Find("default").GetComponent<SkinnedMeshRenderer>().enabled = status;
        transform.Find("Body").GetComponent<SkinnedMeshRenderer>().enabled = status;
        transform.Find("Hair").GetComponent<SkinnedMeshRenderer>().enabled = status;
        if (transform.Find("Eyes") != null)
        {

            transform.Find("Eyes").GetComponent<SkinnedMeshRenderer>().enabled = status;
        }
        if (transform.Find("Eyelashes") != null)
        {
            transform.Find("Eyelashes").GetComponent<SkinnedMeshRenderer>().enabled = status;
        }
        transform.Find("Shoes").GetComponent<SkinnedMeshRenderer>().enabled = status;

        transform.Find("Gloves").GetComponent<SkinnedMeshRenderer>().enabled = status;
        transform.Find("Tops").GetComponent<SkinnedMeshRenderer>().enabled = status;
        transform.Find("Tops").GetComponent<CapsuleCollider>().enabled = status;
        if (transform.childCount == 11)
        {

            transform.GetChild(10).GetComponent<SpriteRenderer>().enabled = status;
            transform.GetChild(10).GetComponent<SphereCollider>().enabled = status;
        }
    }
}
