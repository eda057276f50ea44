/*
 * Runs a flick-to-flip game for the battery, and destroys itself when another container is
 * selected. Each frame it eases the object back to its stored local pose after an attempt and
 * drives the GlobalScript flip-hand gauge from the current tilt. It also turns a one-finger swipe
 * into a force and judges the landing after a wait, a fall or a cancel. flipped and
 * moveBackToNeutral gate these steps, so a swipe is read only between attempts. Collisions add
 * sparks, shake and bounce sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BatteryScript : MonoBehaviour
{
    private Vector3 StartPos;
    private Vector3 StartLPos;
    private Quaternion StartLRot;
    private Vector3 StartLocalScale;
    private Vector3 flickDir;
    private Vector3 flickPoint;

    private  bool firstSetOnTable = true;
    private bool firstShake = true;

    //============================================

    private Rigidbody rb;

    private float flipTime;

    /// <summary>
    /// A negative x marks that no touch has begun yet; the end-of-touch check requires x &gt;= 0.
    /// </summary>
    private Vector2 touchOrigin = -Vector2.one;

    private float objVel;
    private float objVelPrev;

    private float dx;
    private float dy;
    private float dz;
    private float sd;

    private float startY;

    private bool flipped;
    private bool moveBackToNeutral;
    private float touchLength;

    float touchStart;

    private float ex;

    private float flickAmount;

    private bool firstRan;


    // Use this for initialization
    void Start()
    {

        if (GlobalScript.containerSelected == "Battery")
        {

            startY = transform.position.y;

            rb = GetComponent<Rigidbody>();
            firstShake = true;
            firstSetOnTable = true;

            flipTime = 0f;
            flipped = false;

            StartPos = transform.position;

            StartLPos = transform.localPosition;
            StartLRot = transform.localRotation;
            StartLocalScale = transform.localScale;

            GlobalScript.showStatusFlipit();

            firstRan = true;

        }
        else
        {
            Destroy(gameObject);
        }

    }

    // Update is called once per frame
    void Update()
    {

        if (moveBackToNeutral)
        {

            if (GlobalScript.roomSelected == "gears")
            {
                gameObject.transform.SetParent(GlobalScript.table.transform);
            }

            gameObject.transform.localScale = StartLocalScale;
            transform.localPosition = Vector3.Lerp(transform.localPosition, StartLPos, 8f * Time.deltaTime);
            transform.localRotation = Quaternion.Lerp(transform.localRotation, StartLRot, 8f * Time.deltaTime);

            // Lerp covers a fixed fraction each frame and only approaches the target. The return
            // therefore ends once the summed per-axis distance is under 0.01 (or the world
            // position matches), and then snaps to the stored pose.
            dx = Mathf.Abs(transform.localPosition.x - StartLPos.x);
            dy = Mathf.Abs(transform.localPosition.y - StartLPos.y);
            dz = Mathf.Abs(transform.localPosition.z - StartLPos.z);

            sd = dx + dy + dz;

            if (StartPos == transform.position || sd < 0.01f)
            {
                GlobalScript.incrementGenericFlips();
                transform.localPosition = StartLPos;
                transform.localRotation = StartLRot;
                moveBackToNeutral = false;
            }

        }

        if (GlobalScript.containerSelected == "Battery")
        {

            GlobalScript.flipHandRotZ = 130f;

            if (!rb.isKinematic)
            {

                GlobalScript.flipAmount = 90f;

                ex = Mathf.Round(transform.localEulerAngles.x);

                // Gauge: when pitch is within 0..180 and the object has not fallen, flipAmount is
                // the distance from 90; otherwise it stays 90. Values up to 2 read as 0.
                if (ex >= 0f && ex <= 180f && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ex - 90f);
                }

                if (GlobalScript.flipAmount <= 2f)
                {
                    GlobalScript.flipAmount = 0f;
                }

                // Maps flipAmount 90..0 onto a hand angle from 130 down to -135; for example,
                // flipAmount 45 gives 0.5 * -265 + 130 = -2.5.
                GlobalScript.flipHandRotZ = (90f - GlobalScript.flipAmount) / 90f * (-265f) + 130f;

            }


            GlobalScript.turnFlipHand();

            if (!flipped & !moveBackToNeutral)
            {
                if (Input.touchCount > 0)
                {
                    Touch myTouch = Input.touches[0];

                    if (myTouch.phase == TouchPhase.Began)
                    {

                        firstSetOnTable = false;

                        touchOrigin = myTouch.position;
                        touchStart = Time.time;

                    }


                    if (myTouch.phase == TouchPhase.Ended && touchOrigin.x >= 0)

                    {

                        // Faster swipes give more force: a swipe held 0.5 s scales by 1.5, and
                        // anything over 2 s scales by 0.
                        touchLength = 2f - (Time.time - touchStart);


                        if (touchLength < 0)
                        {
                            touchLength = 0.0f;
                        }


                        Vector2 touchEnd = myTouch.position;
                        // Sideways travel keeps its sign, but vertical travel is a magnitude, so a
                        // downward swipe also pushes up and away. For example, a 0.5 s swipe over
                        // half the screen height gives z = 0.75, flickDir = (0, 1.125, 0.375) and
                        // flickAmount 1.5.
                        float x = touchLength * ((touchEnd.x - touchOrigin.x) / Screen.width);
                        float z = Mathf.Abs(touchLength * ((touchEnd.y - touchOrigin.y) / Screen.height));

                        flickDir = new Vector3(x, z * 1.5f, z / 2);

                        if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR")
                        {
                            // AddForceAtPosition takes world coordinates: in the AR scenes the
                            // point follows the object, and elsewhere it is a fixed world point.
                            flickPoint = new Vector3(this.transform.position.x + 0f, this.transform.position.y + 1.5f, this.transform.position.z - .501f);
                        }
                        else
                        {
                            flickPoint = new Vector3(0f, 1.05f, -.501f);
                        }


                        flickAmount = Mathf.Abs(flickDir.x) + Mathf.Abs(flickDir.y) + Mathf.Abs(flickDir.z);

                        if (flickAmount < 0.5f)
                        {

                            GlobalScript.tooWeakFlip();

                        }
                        else
                        {

                            rb.isKinematic = false;

                            if (GlobalScript.roomSelected == "gears")
                            {
                                // In the gears room flickDir is taken as local to the parent and
                                // turned into world space.
                                flickDir = transform.parent.TransformDirection(flickDir);
                            }
                            rb.AddForceAtPosition(flickDir * 80f, flickPoint);

                        }



                        // A weak flick is still marked as an attempt while the body stays
                        // kinematic. When flickAmount is above 0 it is closed by the half-length
                        // wait below.
                        flipped = true;
                        flipTime = Time.time;

                        GlobalScript.checkFlipCounter();

                        GlobalScript.showStatusWait();



                    }


                }
            }

            // With this grouping, flipCanceled alone is enough to enter, even with no attempt in
            // progress. Otherwise an attempt ends after flipWaitTime, on a fall past startY - 10,
            // or after half the wait for a weak flick.
            if (flipped && ((flipTime > 0f && Time.time - flipTime > GlobalScript.flipWaitTime) || transform.position.y < startY - 10 || (flickAmount > 0f && flickAmount < .5f && Time.time - flipTime > GlobalScript.flipWaitTime * 0.5)) || GlobalScript.flipCanceled)
            {

                flipped = false;
                firstSetOnTable = true;
                flipTime = 0f;

                ex = Mathf.Round(transform.localEulerAngles.x);

                Debug.Log("FLIPIT - ex = " + ex + " " + "Mathf.Round (transform.localEulerAngles.z) " + Mathf.Round(transform.localEulerAngles.z));

                // Success needs the rounded pitch within 2 degrees of 90, no fall and no cancel.
                if (ex >= 88f && ex <= 92f && transform.position.y >= (startY - 10) && GlobalScript.flipCanceled == false)
                {
                    GlobalScript.playSuccessSound();
                    GlobalScript.batteryFlip++;
                    StartCoroutine(GlobalScript.dropCoins(50));

                    GlobalScript.batteryFlipped();

                }
                else
                {
                    GlobalScript.prevFlipped = false;
                }

                GlobalScript.flipCanceled = false;

                moveBackToNeutral = true;

                rb.velocity = Vector3.zero;
                rb.angularVelocity = Vector3.zero;

                rb.isKinematic = true;

                firstShake = true;

                GlobalScript.showStatusFlipit();


            }

        }

    }


    void OnCollisionEnter(Collision other)
    {


        if (firstRan)
        { 

            string objTag;
            ContactPoint contact = other.contacts[0];
            Vector3 pos = contact.point;

            // In the AR scenes, or when the other collider has no rigidbody, the hit counts as the
            // table and the effects appear at the object's own position.
            if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR" || other.rigidbody == null)
            {
                objTag = "Table";
                pos = transform.position;
            }
            else
            {
                objTag = other.rigidbody.tag;
            }



            GlobalScript.soundDelta = (Time.time - GlobalScript.soundTime);
            objVel = Mathf.Abs(rb.velocity.x) + Mathf.Abs(rb.velocity.y) + Mathf.Abs(rb.velocity.z);

            if (GlobalScript.containerSelected == "Battery")
            {

                // Effects need a summed speed of at least 0.75, a speed different from the
                // previous collision's, and a touch since the last reset (firstSetOnTable false).
                if (objVel >= 0.75 && objVelPrev != objVel)
                {

                    if ((objTag == "Table" && firstSetOnTable == false) || ((SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") && firstSetOnTable == false))
                    {

                        // The first qualifying hit at least 0.2 s after the flick adds a camera
                        // shake. Later hits only spark and sound if 0.5 s have passed since
                        // GlobalScript.soundTime.
                        if (firstShake && (Time.time - flipTime > 0.2f))
                        {
                            StartCoroutine(GlobalScript.Shake(GlobalScript.shakeTime, GlobalScript.shakeMag));
                            Destroy(Instantiate(Resources.Load("Sparks", typeof(GameObject)), pos, Quaternion.identity), 1);

                            firstShake = false;
                            GlobalScript.playBounce();
                        }
                        else if (GlobalScript.soundDelta > 0.5f)
                        {
                            Destroy(Instantiate(Resources.Load("Sparks", typeof(GameObject)), pos, Quaternion.identity), 1);
                            GlobalScript.playBounce();
                        }

                    }

                }
            }

            // Stored on every collision so the next one can skip an identical speed.
            objVelPrev = objVel;

        }

    }



}
