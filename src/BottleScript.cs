/*
 * Runs the flick-to-flip game for the bottle, and destroys itself when another container is
 * selected. Update eases the bottle back to its stored local pose after an attempt, drives the
 * GlobalScript flip-hand gauge from its tilt, turns a one-finger swipe into a force and judges the
 * landing. flipped and moveBackToNeutral gate these steps, so a swipe is read only between
 * attempts. OnCollisionEnter adds sparks, camera shake and bounce sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BottleScript : MonoBehaviour
{
    private Vector3 StartPos;
    private Vector3 StartLPos;
    private Quaternion StartLRot;
    private Vector3 StartLocalScale;
    private Vector3 flickDir;
    private Vector3 flickPoint;

    private bool firstSetOnTable = true;
    private bool firstShake = true;

    //============================================

    private Rigidbody rb;


    private float flipTime;

    private Vector2 touchOrigin = -Vector2.one;

    private float objVel;
    private float objVelPrev;

    private float startY;

    private bool flipped;
    private bool moveBackToNeutral;
    private float touchLength;

    private float touchStart;

    private float ez;
    private float ex;

    private float flickAmount;

    private bool firstRan;

    // Use this for initialization
    void Start()
    {

        rb = GetComponent<Rigidbody>();

        if (GlobalScript.containerSelected == "bottle")
        {

            startY = transform.position.y;

            firstShake = true;
            firstSetOnTable = true;
            flipTime = 0f;
            flipped = false;

            StartPos = transform.position;

            StartLPos = transform.localPosition;
            StartLRot = transform.localRotation;
            StartLocalScale = transform.localScale;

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

            // This uses no distance threshold, only Unity's Vector3 equality, which tolerates just
            // tiny differences. The return ends once the lerp has brought the world position
            // almost exactly to StartPos.
            if (StartPos == transform.position)
            {
                GlobalScript.incrementGenericFlips();
                transform.localPosition = StartLPos;
                transform.localRotation = StartLRot;
                moveBackToNeutral = false;
            }

        }

        if (GlobalScript.containerSelected == "bottle")
        {

            GlobalScript.flipHandRotZ = 130f;

            if (!rb.isKinematic)
            {

                // Gauge: flipAmount starts at 180 (no progress). When the bottle has not fallen,
                // it becomes the distance of one axis from 180 plus the other axis from 0 or 360,
                // and later matching branches override earlier ones.
                GlobalScript.flipAmount = 180f;

                ez = Mathf.Round(transform.localEulerAngles.z);
                ex = Mathf.Round(transform.localEulerAngles.x);

                if (ez >= 90f && ez <= 270f && ex >= 270f && ex <= 450f && transform.position.y >= startY - 10)
                {
                    // For example, ez = 170 and ex = 355 give 10 + 5 = 15.
                    GlobalScript.flipAmount = Mathf.Abs(ez - 180f) + Mathf.Abs(ex - 360f);
                }

                if (ez >= 90f && ez <= 270f && ex >= -90f && ex <= 90f && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ez - 180f) + Mathf.Abs(ex);
                }

                if (ex >= 90f && ex <= 270f && ez >= 270f && ez <= 450f && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ex - 180f) + Mathf.Abs(ez - 360f);
                }

                if (ex >= 90f && ex <= 270f && ez >= -90f && ez <= 90f && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ex - 180f) + Mathf.Abs(ez);
                }


                if (GlobalScript.flipAmount <= 2f)
                {
                    GlobalScript.flipAmount = 0f;
                }


                // Maps 180..0 onto a hand angle from 130 down to -135; flipAmount 15 gives 165/180
                // * -265 + 130, about -112.9.
                GlobalScript.flipHandRotZ = ((180 - GlobalScript.flipAmount) / 180f) * (-265f) + 130f;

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

                        // Quicker swipes push harder: the scale is 2 minus the hold time, floored
                        // at 0.
                        touchLength = 2f - (Time.time - touchStart);


                        if (touchLength < 0)
                        {
                            touchLength = 0.0f;
                        }


                        Vector2 touchEnd = myTouch.position;
                        // Horizontal travel keeps its sign and vertical travel is a magnitude,
                        // each as a fraction of the screen.
                        float x = touchLength * ((touchEnd.x - touchOrigin.x) / Screen.width);
                        float z = Mathf.Abs(touchLength * ((touchEnd.y - touchOrigin.y) / Screen.height));

                        // A 0.5 s swipe over half the screen height gives touchLength 1.5, z =
                        // 0.75 and flickDir = (0, 0.75, 0.25), so flickAmount 1.0 passes the 0.7
                        // cutoff.
                        flickDir = new Vector3(x * .5f, z, z / 3);

                        if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR")
                        {
                            // AddForceAtPosition takes world coordinates: in the AR scenes the
                            // point is offset from the bottle, and elsewhere it is a fixed world
                            // point.
                            flickPoint = new Vector3(this.transform.position.x + 0f, this.transform.position.y + 1.008f, this.transform.position.z - 0.53f);
                        }
                        else
                        {
                            flickPoint = new Vector3(0f, 1.008f, -0.53f);
                        }



                        // The bottle's weak cutoff is 0.7, but the early timeout below still
                        // uses 0.5.
                        flickAmount = Mathf.Abs(flickDir.x) + Mathf.Abs(flickDir.y) + Mathf.Abs(flickDir.z);

                        if (flickAmount < 0.7f)
                        {

                            GlobalScript.tooWeakFlip();

                        }
                        else
                        {

                            rb.isKinematic = false;

                            if (GlobalScript.roomSelected == "gears")
                            {
                                // In the gears room the direction is taken as local to the parent
                                // and turned into world space.
                                flickDir = transform.parent.TransformDirection(flickDir);
                            }

                            rb.AddForceAtPosition(flickDir * 50f, flickPoint);

                        }



                        // Set even for a weak flick, so that attempt is closed by the check below
                        // while the body stays kinematic.
                        flipped = true;
                        flipTime = Time.time;
                        firstShake = true;

                        GlobalScript.checkFlipCounter();

                        GlobalScript.showStatusWait();

                    }
                }
            }

            // With this grouping, flipCanceled alone is enough to enter. Otherwise an attempt ends
            // after flipWaitTime, on a fall past startY - 10, or at half the wait when flickAmount
            // is between 0 and 0.5.
            if (flipped && ((flipTime > 0f && Time.time - flipTime > GlobalScript.flipWaitTime) || transform.position.y < startY - 10 || (flickAmount > 0f && flickAmount < .5f && Time.time - flipTime > GlobalScript.flipWaitTime * 0.5)) || GlobalScript.flipCanceled)
            {

                flipped = false;
                firstSetOnTable = true;
                flipTime = 0f;

                ez = Mathf.Round(transform.localEulerAngles.z);
                ex = Mathf.Round(transform.localEulerAngles.x);

                // Success needs one axis within 4 degrees of 180 and the other within 2 of 0 (or
                // 358..362), without a fall.
                if ((ez >= 176f && ez <= 184f && ((ex >= -2f && ex <= 2f) || (ex >= 358f && ex <= 362f)) && transform.position.y >= (startY - 10f)) || (ex >= 176f && ex <= 184f && ((ez >= -2f && ez <= 2f) || (ez >= 358f && ez <= 362f)) && transform.position.y >= (startY - 10f)))
                {

                    // A canceled attempt earns nothing even if it landed upright.
                    if (GlobalScript.flipCanceled == false)
                    {
                        GlobalScript.playSuccessSound();
                        GlobalScript.bottleFlip++;
                        StartCoroutine(GlobalScript.dropCoins(32));

                        GlobalScript.bottleFlipped();

                    }
                    else
                    {
                        GlobalScript.prevFlipped = false;
                    }



                }
                else
                {
                    GlobalScript.prevFlipped = false;
                }


                GlobalScript.flipCanceled = false;

                moveBackToNeutral = true;

                // Velocities are cleared and the body made kinematic so physics stops moving it
                // while Update eases it back.
                rb.velocity = Vector3.zero;
                rb.angularVelocity = Vector3.zero;

                rb.isKinematic = true;

                GlobalScript.showStatusFlipit();

                firstShake = true;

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

            // In the AR scenes, or when the other collider has no rigidbody, the hit is treated as
            // the table and effects appear at the bottle's position.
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

            if (GlobalScript.containerSelected == "bottle")
            {

                // Effects need a summed speed of at least 0.75, a speed unlike the previous
                // collision's, and a touch since the last reset.
                if (objVel >= 0.75 && objVelPrev != objVel)
                {

                    if ((objTag == "Table" && firstSetOnTable == false) || ((SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") && firstSetOnTable == false))
                    {

                        // The first such hit at least 0.2 s after the flick adds a camera shake.
                        // Later ones spark and sound only if 0.5 s have passed since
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

            // Recorded on every collision so the next one can skip a repeated speed.
            objVelPrev = objVel;

        }

    }

}
