/*
 * Turns a touch-screen swipe into a force on one box's rigidbody, then scores and resets the flip.
 * While the box is in flight, each frame turns its tilt into a score that drives an on-screen
 * hand. When the flip ends, its final rotation decides success before the box eases back to its
 * start pose. Update runs three stages in order (return to neutral, tilt reading, touch input),
 * and the shared flipped and moveBackToNeutral flags let a new flick in only once both are clear.
 * Collisions during a live flick add camera shake, sparks and sound, and all scoring and UI go
 * through static GlobalScript members.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CerealBoxScript : MonoBehaviour
{
    /// <summary>
    /// Start pose captured in Start; the return stage eases the local position and rotation back to
    /// these values and restores the scale.
    /// </summary>
    private Vector3 StartPos;
    private Vector3 StartLPos;
    private Quaternion StartLRot;
    private Vector3 StartLocalScale;
    private Vector3 flickDir;
    private Vector3 flickPoint;

    /// <summary>
    /// Taken in Start; isKinematic true means the box is at rest and moved by its transform, false
    /// means it is in flight under physics.
    /// </summary>
    private Rigidbody rb;
    /// <summary>
    /// Time.time of the last flick, 0 when none is live; both the end check and the collision shake
    /// delay measure from it.
    /// </summary>
    private float flipTime;
    /// <summary>
    /// Cleared when a touch begins and set again when a flip ends, so collision effects only play
    /// between those two points.
    /// </summary>
    private bool firstSetOnTable = true;
    /// <summary>
    /// Lets only the first qualifying hit of a flip shake the camera; re-armed when the flip ends.
    /// </summary>
    private bool firstShake = true;
    private float objVel;
    private float objVelPrev;

    /// <summary>
    /// Its negative x makes the Ended branch ignore a release until a Began has been seen.
    /// </summary>
    private Vector2 touchOrigin = -Vector2.one;	//Used to store location of screen touch origin for mobile controls

    private float dx;
    private float dy;
    private float dz;
    /// <summary>
    /// Sum of the per-axis gaps to the start local position, used as the arrival test.
    /// </summary>
    private float sd;
    /// <summary>
    /// Start height; a box more than 10 units below it counts as fallen, which ends the flip and
    /// disables the tilt branches.
    /// </summary>
    private float startY;
    private bool flipped;
    private bool moveBackToNeutral;
    private float touchLength;
    private float touchStart;
    private float ex;
    private float ez;
    private float flickAmount;
    /// <summary>
    /// Set only when Start keeps this object, so a box being removed produces no collision effects.
    /// </summary>
    private bool firstRan = false;

    // Use this for initialization
    void Start()
    {
        // When another container is selected, the box removes itself, firstRan stays false and no
        // setup runs.
        if (GlobalScript.containerSelected == "CerealBox")
        {
            startY = transform.position.y - 0;
            rb = GetComponent<Rigidbody>();
            firstSetOnTable = true;
            flipTime = 0;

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

        // This stage runs before the tilt and touch stages, so a new flick waits until the box is
        // home. Each frame covers 8*deltaTime of the remaining gap, about 13% at 60 fps, so the
        // gap shrinks geometrically until the snap below ends it.
        if (moveBackToNeutral)
        {
            // In the gears room the box is re-parented to the table each frame before easing, so
            // StartLPos is applied in the table's space.
            if (GlobalScript.roomSelected == "gears") {
                gameObject.transform.SetParent(GlobalScript.table.transform);
            }
            gameObject.transform.localScale = StartLocalScale;
            transform.localPosition = Vector3.Lerp(transform.localPosition, StartLPos, 8 * Time.deltaTime);
            transform.localRotation = Quaternion.Lerp(transform.localRotation, StartLRot, 8 * Time.deltaTime);
            dx = Mathf.Abs(transform.localPosition.x - StartLPos.x);
            dy = Mathf.Abs(transform.localPosition.y - StartLPos.y);
            dz = Mathf.Abs(transform.localPosition.z - StartLPos.z);
            sd = dx + dy + dz;

            // Arrival means the exact world start position or a summed gap under 0.01; for
            // example, offsets of 0.004, 0.003 and 0.002 sum to 0.009 and snap. The snap also
            // counts the flip through incrementGenericFlips, once per return.
            if (StartPos == transform.position || sd < .01f)
            {
                GlobalScript.incrementGenericFlips();
                transform.localPosition = StartLPos;
                transform.localRotation = StartLRot;
                moveBackToNeutral = false;
            }
        }

        if (GlobalScript.containerSelected == "CerealBox")
        {
            // Default hand angle for a box at rest; only an unfrozen box gets a tilt-based angle
            // below.
            GlobalScript.flipHandRotZ = 130;
            if (rb.isKinematic == false)
            {
                // Score kept when no branch below matches.
                GlobalScript.flipAmount = 180;
                ez = Mathf.Round(transform.localEulerAngles.z);
                ex = Mathf.Round(transform.localEulerAngles.x);

                // Tilt score: each branch measures how far the box is from lying upside down, 0
                // meaning exactly inverted. Euler angles read back in 0..360, so the 450 and
                // negative bounds never match.
                if (ez >= 090 && ez <= 270 && ex >= 270 && ex <= 450 && transform.position.y >= startY - 10)
                {
                    // Example: ez 170 and ex 355 give |170-180| + |355-360| = 15. The ifs are
                    // separate, so a later match overwrites an earlier one.
                    GlobalScript.flipAmount = Mathf.Abs(ez - 180) + Mathf.Abs(ex - 360);
                }
                if (ez >= 090 && ez <= 270 && ex >= -090 && ex <= 090 && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ez - 180) + Mathf.Abs(ex);
                }
                if (ex >= 090 && ex <= 270 && ez >= 270 && ez <= 450 && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ex - 180) + Mathf.Abs(ez - 360);
                }
                if (ex >= 090 && ex <= 270 && ez >= -090 && ez <= 090 && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ex - 180) + Mathf.Abs(ez);
                }
                // A box at ez 181 and ex 1 scores 1 + 1 = 2 and is snapped to 0.
                if (GlobalScript.flipAmount <= 2)
                {
                    GlobalScript.flipAmount = 0;
                }
                // Maps a score of 180..0 onto a hand angle of 130..-135: 180 gives 130, 90 gives
                // -2.5 and 0 gives -135.
                GlobalScript.flipHandRotZ = (180 - GlobalScript.flipAmount) / 180 * (-265) + 130;
            }

            GlobalScript.turnFlipHand();

            // Touches are read only when no flip is live and the box is home.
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
                    else if (myTouch.phase == TouchPhase.Ended && touchOrigin.x >= 0)
                    {
                        // Strength falls with hold time, as 2 minus the seconds held, floored at
                        // 0, so a press of 2 s or longer gives a zero flick.
                        touchLength = 2 - (Time.time - touchStart);
                        if (touchLength < 0)
                        {
                            touchLength = 0;
                        }
                        Vector2 touchEnd = myTouch.position;

                        // Swipe distance as a fraction of screen size, times strength. Example:
                        // held 0.5 s and swiped up half the height with no sideways move gives y =
                        // 1.5 * 0.5 = 0.75 and flickDir = (0, 0.75, 0.25).
                        float x = touchLength * ((touchEnd.x - touchOrigin.x) / Screen.width);
                        float y = touchLength * ((touchEnd.y - touchOrigin.y) / Screen.height);
                        flickDir = new Vector3(x, y, y / 3);

                        // In the AR scenes the push point is offset from the box's own world
                        // position; elsewhere it is a fixed world point.
                        if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") {
                            flickPoint = new Vector3(transform.position.x + 0, transform.position.y + 1.008f, transform.position.z - .54f);
                        } else {
                            flickPoint = new Vector3(0, 1.008f, -.54f);
                        }
                        // The sum is what the thresholds below and the end-of-flip check
                        // compare.
                        flickAmount = Mathf.Abs(flickDir.x) + Mathf.Abs(flickDir.y) + Mathf.Abs(flickDir.z);
                        // Weak flicks still set flipped below, so they end through the half-wait
                        // clause; the example above sums to 1.0 and is applied.
                        if (flickAmount < .5f)
                        {
                            GlobalScript.tooWeakFlip();
                        }
                        else
                        {
                            // The body is unfrozen first so that physics acts on it.
                            rb.isKinematic = false;
                            if (GlobalScript.roomSelected == "gears")
                            {
                                // Converts the swipe vector from the parent's axes into world
                                // axes, the space AddForceAtPosition uses.
                                flickDir = transform.parent.TransformDirection(flickDir);
                            }
                            // Applied once, with the default force mode, in this single frame.
                            rb.AddForceAtPosition(flickDir, flickPoint);
                        }
                        flipped = true;
                        flipTime = Time.time;
                        GlobalScript.checkFlipCounter();
                        GlobalScript.showStatusWait();
                    }
                }
            }

            // The flip ends on the first of these: flipWaitTime has passed, the box has fallen
            // more than 10 below startY, a weak flick has waited half the time, or the flip was
            // cancelled. A flickAmount of exactly 0 skips the half-wait clause and waits the full
            // time.
            if (flipped && ((flipTime > 0 && Time.time - flipTime > GlobalScript.flipWaitTime) || transform.position.y < startY - 10 || (flickAmount > 0 && flickAmount < .5f && Time.time - flipTime > GlobalScript.flipWaitTime * .5f) || GlobalScript.flipCanceled))
            {
                flipped = false;
                firstSetOnTable = true;
                flipTime = 0;

                ez = Mathf.Round(transform.localEulerAngles.z);
                ex = Mathf.Round(transform.localEulerAngles.x);
                // Success needs one of z or x within 2 degrees of 180, the other within 1 of 0 or
                // 360, and the box not fallen; for example, ez 179 with ex 359 passes, while ez
                // 179 with ex 2 fails.
                if ((ez >= 178 && ez <= 182 && ((ex >= -1 && ex <= 1) || (ex >= 359 && ex <= 361)) && transform.position.y >= startY - 10) || (ex >= 178 && ex <= 182 && ((ez >= -1 && ez <= 1) || (ez >= 359 && ez <= 361)) && transform.position.y >= startY - 10))
                {
                    // A cancelled flip can match the angles here but scores nothing.
                    if (!GlobalScript.flipCanceled)
                    {
                        GlobalScript.playSuccessSound();
                        GlobalScript.cerealboxFlip++;
                        StartCoroutine(GlobalScript.dropCoins(16));
                        GlobalScript.cerealboxFlipped();
                    }
                    else
                    {
                        GlobalScript.prevFlipped = false;
                    }
                }
                else
                {
                    // prevFlipped is cleared on any failed or cancelled flip and left as it was on
                    // success.
                    GlobalScript.prevFlipped = false;
                }
                GlobalScript.flipCanceled = false;

                // From here the box is frozen, and the return stage at the top of Update eases it
                // home from the next frame.
                moveBackToNeutral = true;

                // Velocities are cleared while the body is still dynamic, then it is frozen.
                rb.velocity = Vector3.zero;
                rb.angularVelocity = Vector3.zero;
                rb.isKinematic = true;
                GlobalScript.showStatusFlipit();
                firstShake = true;
            }
        }

    }

    void OnCollisionEnter(Collision other) {
        if (firstRan) {
            // Only the first contact point is used, as the spark position.
            ContactPoint contact = other.contacts[0];
            Vector3 sparkLocation = contact.point;
            string tag;
            // In the AR scenes, or when the other collider has no rigidbody, the hit counts as the
            // table and the sparks appear at the box.
            if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR" || other.rigidbody == null) {
                tag = "Table";
                sparkLocation = transform.position;
            } else {
                tag = other.rigidbody.tag;
            }
            GlobalScript.soundDelta = Time.time - GlobalScript.soundTime;

            // Summed absolute velocity at contact; for example, (0.2, -0.5, 0.1) gives 0.8, which
            // passes the 0.75 threshold.
            objVel = Mathf.Abs(rb.velocity.x) + Mathf.Abs(rb.velocity.y) + Mathf.Abs(rb.velocity.z);

            if (GlobalScript.containerSelected == "CerealBox" && objVel >= .75 && objVelPrev != objVel)
            {
                if ((tag == "Table" && !firstSetOnTable) || ((SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") && !firstSetOnTable))
                {
                    // The first table hit more than 0.2 s after the flick shakes the camera. Later
                    // hits only spark and play the sound when soundDelta exceeds 0.5 s.
                    if (firstShake && Time.time - flipTime > .2f)
                    {

                        StartCoroutine(GlobalScript.Shake(GlobalScript.shakeTime, GlobalScript.shakeMag));
                        firstShake = false;
                        Destroy(Instantiate(Resources.Load("Sparks", typeof(GameObject)), sparkLocation, Quaternion.identity), 1f);
                        GlobalScript.playBounce();
                    }
                    else
                    {
                        if (GlobalScript.soundDelta > .5f)
                        {

                            Destroy(Instantiate(Resources.Load("Sparks", typeof(GameObject)), sparkLocation, Quaternion.identity), 1f);
                            GlobalScript.playBounce();
                        }
                    }
                }
            }
            objVelPrev = objVel;
        }
    }

}
