/*
 * Drives the water jug flip: a quick swipe flicks the jug with a physics force, and its landing
 * angle decides whether the flip scores. Start keeps the object only when WaterJug is selected and
 * records its resting pose. Each Update feeds the flip meter through GlobalScript while the jug is
 * dynamic, reads one touch to launch a flip, ends the flip on timeout, fall or cancel, scores it
 * and eases the jug back. OnCollisionEnter adds shake, sparks and bounce sounds for hard table
 * hits during a flip.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WaterJugScript : MonoBehaviour
{
    private Vector3 StartPos;
    private Vector3 StartLPos;
    private Quaternion StartLRot;
    private Vector3 StartLocalScale;
    private Vector3 flickDir;
    private Vector3 flickPoint;

    /// <summary>
    /// Cleared by a touch Began and set again when a flip ends; while set, collisions make no
    /// effects.
    /// </summary>
    bool firstSetOnTable = true;
    bool firstShake = true;

	Rigidbody rb;
	float flipTime, objVel, objVelPrev, dx, dy, dz, sd, startY;
	bool flipped, moveBackToNeutral;

    float touchLength;
    float touchStart;

    float ex;
    /// <summary>
    /// Negative x means no Began has been recorded yet, so an Ended touch before any Began is
    /// ignored.
    /// </summary>
    private Vector2 touchOrigin = -Vector2.one;

    float flickAmount = 0.0f;

    bool firstRan = false;

    // Use this for initialization
    void Start()
    {
        // With any other container selected the object destroys itself, so only the selected
        // container's script runs.
        if (GlobalScript.containerSelected == "WaterJug")
        {
            startY = this.transform.position.y;
            rb = GetComponent<Rigidbody>();
            firstShake = true;
            firstSetOnTable = true;
            flipTime = 0;
            flipped = false;

            StartPos = transform.position;
            StartLPos = transform.localPosition;
            StartLRot = transform.localRotation;
            StartLocalScale = transform.localScale;

            rb = GetComponent<Rigidbody>();

            GlobalScript.showStatusFlipit();
            firstRan = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
	}

	// Update is called once per frame
	void Update()
	{
        if (moveBackToNeutral)
        {
            if (GlobalScript.roomSelected == "gears")
            {
                this.gameObject.transform.SetParent(GlobalScript.table.transform);
            }
            this.gameObject.transform.localScale = StartLocalScale;
            // Covers 8*deltaTime of the remaining gap each frame, an ease-out; at 60 fps that is
            // about 13 percent per frame.
            transform.localPosition = Vector3.Lerp(transform.localPosition, StartLPos, 8.0f * Time.deltaTime);
            transform.localRotation = Quaternion.Lerp(transform.localRotation, StartLRot, 8.0f * Time.deltaTime);

            dx = Mathf.Abs(transform.localPosition.x - StartLPos.x);
            dy = Mathf.Abs(transform.localPosition.y - StartLPos.y);
            dz = Mathf.Abs(transform.localPosition.z - StartLPos.z);
            sd = dx + dy + dz;

            // Done when the summed axis gap is under 0.01, e.g. offsets 0.004, 0.003 and 0.002
            // give 0.009; the jug then snaps exactly and one generic flip is counted.
            if (StartPos == transform.position || sd < 0.01f)
            {
                GlobalScript.incrementGenericFlips();

                transform.localPosition = StartLPos;
                transform.localRotation = StartLRot;
                moveBackToNeutral = false;
            }

        }

        if (GlobalScript.containerSelected == "WaterJug")
        {
            GlobalScript.flipHandRotZ = 130f;

            if (!rb.isKinematic)
            {

                GlobalScript.flipAmount = 90f;

                ex = Mathf.Round(this.transform.localEulerAngles.x);

                // Rounded x from 0 to 180 is measured as distance from 90, the scoring angle;
                // outside that range or after a fall the meter stays at 90.
                if ((ex >= 0 && ex <= 180) && this.transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ex - 90.0f);
                }

                if (GlobalScript.flipAmount <= 2.0f)
                {
                    GlobalScript.flipAmount = 0.0f;
                }

                // Maps distance to the hand angle: 90 gives 130, 45 gives -2.5, 0 gives -135.
                GlobalScript.flipHandRotZ = ((90 - GlobalScript.flipAmount) / 90.0f * (-265)) + (130);

            }

            GlobalScript.turnFlipHand();

            if (!flipped && !moveBackToNeutral)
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
                    else if ((myTouch.phase == TouchPhase.Ended) && (touchOrigin.x >= 0))
                    {

                        // Faster swipes hit harder: a 0.5 s swipe gives 1.5, and 2 s or longer
                        // gives 0.
                        touchLength = 2.0f - (Time.time - touchStart);
                        if (touchLength < 0.0f)
                        {
                            touchLength = 0.0f;
                        }

                        Vector2 touchEnd = myTouch.position;

                        float x = touchLength * ((touchEnd.x - touchOrigin.x) / Screen.width);

                        float y = Mathf.Abs(touchLength * ((touchEnd.y - touchOrigin.y) / Screen.height));                        

                        // Example: factor 1.5 over half the screen height gives y 0.75 and z 0.25;
                        // with x 0 the flick sums to 1.0.
                        flickDir = new Vector3(x, y, (y / 3));

                        if ((SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR"))
                        {
                            flickPoint = new Vector3((this.transform.position.x) + 0, (this.transform.position.y) + 1.008f, (this.transform.position.z) - 0.53f);
                        }
                        else
                        {
                            flickPoint = new Vector3(0, 1.008f, -0.53f);
                        }


                        
                        // Below 0.5 counts as too weak and no force is applied.
                        flickAmount = Mathf.Abs(flickDir.x) + Mathf.Abs(flickDir.y) + Mathf.Abs(flickDir.z);

                        // A weak flick applies no force and leaves the body kinematic, but still
                        // counts as a flip and ends after half the wait.
                        if (flickAmount < 0.5f) {
                            // too short flick

                            GlobalScript.tooWeakFlip();
                        } else {
                            rb.isKinematic = false;

                            if (GlobalScript.roomSelected == "gears")
                            {
                                flickDir = this.transform.parent.TransformDirection(flickDir);
                            }

                            rb.AddForceAtPosition(flickDir, flickPoint);
                        }

                        flipped = true;
                        flipTime = Time.time;

                        GlobalScript.checkFlipCounter();
                        GlobalScript.showStatusWait();
                    }
                }
            }

            // Ends on timeout, on a fall below startY minus 10, on a weak flick after half the
            // wait, or whenever flipCanceled is set, even with no flip running.
            if ((flipped) && ((flipTime > 0 && Time.time - flipTime > GlobalScript.flipWaitTime)
                || (this.transform.position.y < (startY - 10)) ||
                ( (flickAmount > 0.0f) && (flickAmount < 0.5f) && (Time.time - flipTime > (GlobalScript.flipWaitTime * 0.5f)) ))
                || GlobalScript.flipCanceled)
            {
                flipped = false;
                firstSetOnTable = true;
                flipTime = 0;

                ex = Mathf.Round(this.transform.localEulerAngles.x);

                // Scores only if rounded x lands within 2 degrees of 90, the jug has not fallen
                // and the flip was not canceled.
                if ( (ex >= 88 && ex <= 92) && this.transform.position.y >= startY - 10 && !GlobalScript.flipCanceled)
                {
                        GlobalScript.playSuccessSound();
                        GlobalScript.waterjugFlip += 1;
                        StartCoroutine(GlobalScript.dropCoins(50));

                        GlobalScript.waterjugFlipped();
                } else {
                    GlobalScript.prevFlipped = false;
                }

                GlobalScript.flipCanceled = false;

                moveBackToNeutral = true;
                // Velocities are cleared while the body is still dynamic, then it goes kinematic
                // so the return lerp moves it without physics.
                rb.velocity = Vector3.zero;
                rb.angularVelocity = Vector3.zero;
                
                rb.isKinematic = true;

                firstShake = true;

                GlobalScript.showStatusFlipit();
            }
        }
	}

    private void OnCollisionEnter(Collision other)
    {
        if (firstRan)
        {

            string checkTag = "";
            ContactPoint flipHit = other.contacts[0];

            Vector3 hitPointPos = flipHit.point;

            // AR scenes, and hits on objects without a rigidbody, count as table hits with effects
            // placed at the jug's position.
            if ( (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") || other.rigidbody == null) {
                checkTag = "Table";
                hitPointPos = this.transform.position;
            }
            else
            {
                checkTag = other.rigidbody.tag;
            }
            
            GlobalScript.soundDelta = (Time.time - GlobalScript.soundTime);

            // Speed is the summed absolute velocity components, not the vector length: (0.5, -0.3,
            // 0.1) gives 0.9, above the 0.75 threshold.
            objVel = Mathf.Abs(rb.velocity.x) + Mathf.Abs(rb.velocity.y) + Mathf.Abs(rb.velocity.z);

            // A contact whose speed equals the previous one is skipped; firstSetOnTable limits
            // effects to impacts after a touch.
            if (GlobalScript.containerSelected == "WaterJug" && objVel >= 0.75 && objVelPrev != objVel && ((checkTag == "Table" && !firstSetOnTable) || ( (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") && !firstSetOnTable ) ))
            {
                // The first hard hit more than 0.2 s after the flick adds a camera shake; later
                // hits need 0.5 s since GlobalScript.soundTime.
                if (firstShake && Time.time - flipTime > 0.2f)
                {
                    StartCoroutine(GlobalScript.Shake(GlobalScript.shakeTime, GlobalScript.shakeMag));
                    Destroy(Instantiate(Resources.Load("Sparks", typeof(GameObject)), hitPointPos, Quaternion.identity), 1.0f);
                    firstShake = false;
                    GlobalScript.playBounce();
                }
                else if (GlobalScript.soundDelta > 0.5f)
                {
                    Destroy(Instantiate(Resources.Load("Sparks", typeof(GameObject)), hitPointPos, Quaternion.identity), 1.0f);
                    GlobalScript.playBounce();
                }
            }

            objVelPrev = objVel;
        }
    }
}
