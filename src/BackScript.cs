/*
 * Launches a menu object when it is clicked. A click records the scene and position in
 * GlobalScript, sets menuViewing to "Flippable" and starts a timer. Once GlobalScript.menuZoomTime
 * has passed with that value still set, Update plays effects, then spins and throws the body. In
 * the stats and cupwars scenes it then loads scene 2 on the following frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class BackScript : MonoBehaviour
{
    private Vector3 push;
    private Vector3 twist;


    private Rigidbody rb;

    private AudioClip bounce1;
    private AudioClip bounce2;
    private AudioClip bounce3;

    private AudioSource audioSource;
    private int soundNum;
    private int soundNumPrev;

    private float twistAmt;
    private float touchStart;
    private bool touched;
    private bool startLoad;

    // Use this for initialization
    void Start()
    {

        rb = GetComponent<Rigidbody>();
        startLoad = false;

        // push is the body's position plus a per-scene offset, so the later velocity change
        // depends on where the object sits. For example, a body at (1,0,0) outside stats and
        // cupwars gets push (-1,0,0), which is multiplied by 30 at launch.
        if (SceneManager.GetActiveScene().name == "stats")
        {
            push = new Vector3(rb.position.x, rb.position.y, rb.position.z + 40);
        }
        else if (SceneManager.GetActiveScene().name == "cupwars")
        {
            push = new Vector3(rb.position.x - 5, rb.position.y, rb.position.z + 5);
        }
        else
        {
            push = new Vector3(rb.position.x - 2, rb.position.y, rb.position.z);
        }

        audioSource = GetComponent<AudioSource>();
        bounce1 = (AudioClip)Resources.Load("Sounds/battery2");

    }

    // Update is called once per frame
    void Update()
    {

        if (SceneManager.GetActiveScene().name == "stats" || SceneManager.GetActiveScene().name == "cupwars")
        {
            // startLoad is set at the end of the launch block below, so the scene load runs one
            // frame after the throw.
            if (startLoad)
            {
                startLoad = false;
                GlobalScript.LoadScene(2);
                GlobalScript.showSwipeTooSmall = false;
                rb.isKinematic = true;
            }
        }

        if (touched && Time.time - touchStart > GlobalScript.menuZoomTime && GlobalScript.menuViewing == "Flippable")
        {

            GameObject explosion = Instantiate(Resources.Load("MenuSelectExplosion", typeof(GameObject)), transform.position, transform.rotation) as GameObject;
            Destroy(explosion, 2);

            audioSource.enabled = true;
            audioSource.clip = bounce1;
            audioSource.Play();

            if (SceneManager.GetActiveScene().name == "stats")
            {
                StartCoroutine(GlobalScript.zoomShake(GlobalScript.shakeTime, GlobalScript.shakeMag * 20));
            }
            else
            {
                StartCoroutine(GlobalScript.zoomShake(GlobalScript.shakeTime, GlobalScript.shakeMag));
            }

            // Clearing menuViewing keeps this block from running again on later frames.
            GlobalScript.menuViewing = "";

            rb.isKinematic = false;

            // Integer Random.Range excludes its upper bound, so the torque on y falls in
            // -9999..9999.
            twistAmt = Random.Range(1, 20000) - 10000;
            twist = new Vector3(0, twistAmt, 0);

            rb.AddTorque(twist);

            rb.AddForce(push * 30, ForceMode.VelocityChange);

            startLoad = true;
            touched = false;

        }

    }

    void OnMouseDown()
    {
        GlobalScript.showSwipeTooSmall = false;

        // Clicks are ignored while GlobalScript.loading is set.
        if (!GlobalScript.loading)
        {
            GlobalScript.playZoom();

            GlobalScript.comingFromScene = SceneManager.GetActiveScene().name;
            GlobalScript.prevFlipped = false;

            GlobalScript.touchedPos = rb.position;

            GlobalScript.menuViewing = "Flippable";

            touched = true;
            touchStart = Time.time;
            GlobalScript.showSwipeTooSmall = false;

        }

    }

}
