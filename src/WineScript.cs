/*
 * Drives the wine bottle flip: a quick swipe pushes the bottle with a physics force, and it scores
 * when it lands upside down, turned 180 degrees about x or z. Start keeps the object only when
 * Wine is selected and records its resting pose. Each Update updates the flip meter while the
 * bottle is dynamic, reads one touch to launch a flip, ends the flip on timeout, fall or cancel,
 * scores it and eases the bottle back. OnCollisionEnter adds shake, sparks and bounce sounds for
 * hard table hits during a flip.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WineScript : MonoBehaviour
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
    /// <summary>
    /// Allows one camera shake per flip; reset when the flip ends.
    /// </summary>
    bool firstShake = true;

	Rigidbody rb;
	float flipTime, objVel, objVelPrev, dx, dy, dz, sd, startY;
	bool flipped, moveBackToNeutral;

    float touchLength;
    float touchStart;

    float ex, ez;
    /// <summary>
    /// Negative x means no Began has been recorded yet, so an Ended touch before any Began is
    /// ignored.
    /// </summary>
    private Vector2 touchOrigin = -Vector2.one;

    float flickAmount = 0.0f;

    /// <summary>
    /// Set only when Start keeps this object; collision handling checks it.
    /// </summary>
    bool firstRan = false;

    // Use this for initialization
    void Start()
    {
        // With any other container selected the object destroys itself, so only the selected
        // container's script runs.
        if (GlobalScript.containerSelected == "Wine")
        {
            // Baseline for the fall test: dropping more than 10 units below it ends the flip and
            // blocks scoring.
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
                // In the gears room the bottle is moved back under the table so the recorded local
                // pose is applied relative to it.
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

            // Done when the summed axis gap is under 0.01; the bottle then snaps exactly to its
            // start pose and one generic flip is counted.
            if (StartPos == transform.position || sd < 0.01f)
            {
                GlobalScript.incrementGenericFlips();

                transform.localPosition = StartLPos;
                transform.localRotation = StartLRot;
                moveBackToNeutral = false;
            }
        }

        if (GlobalScript.containerSelected == "Wine")
        {
            GlobalScript.flipHandRotZ = 130f;

            // The meter only updates while physics drives the bottle; a resting or returning
            // bottle shows the default 130.
            if (!rb.isKinematic)
            {

                // WINE
                GlobalScript.flipAmount = 180f;

                ez = Mathf.Round(this.transform.localEulerAngles.z);
                ex = Mathf.Round(this.transform.localEulerAngles.x);

                // Four windows measure distance from the upside-down pose, one angle near 180 and
                // the other near 0 or 360; with Unity's 0 to 360 euler values this one covers x
                // 270 to 360.
                if (((ez >= 90 && ez <= 270) && (ex >= 270 && ex <= 450) && this.transform.position.y >= startY - 10))
                {
                    // Example: z 170, x 350 gives 10 + 10 = 20.
                    GlobalScript.flipAmount = Mathf.Abs(ez - 180) + Mathf.Abs(ex - 360);
                }

                // A later matching window overwrites the value from an earlier one.
                if (((ez >= 90 && ez <= 270) && (ex >= -90 && ex <= 90) && this.transform.position.y >= startY - 10))
                {
                    GlobalScript.flipAmount = Mathf.Abs(ez - 180) + Mathf.Abs(ex);
                }

                // The same test with x and z swapped, for a flip about the other axis.
                if (((ex >= 90 && ex <= 270) && (ez >= 270 && ez <= 450) && this.transform.position.y >= startY - 10))
                {
                    GlobalScript.flipAmount = Mathf.Abs(ex - 180) + Mathf.Abs(ez - 360);
                }

                if (((ex >= 90 && ex <= 270) && (ez >= -90 && ez <= 90) && this.transform.position.y >= startY - 10))
                {
                    GlobalScript.flipAmount = Mathf.Abs(ex - 180) + Mathf.Abs(ez);
                }

                // Within 2 degrees counts as on target.
                if (GlobalScript.flipAmount <= 2.0f)
                {
                    GlobalScript.flipAmount = 0.0f;
                }

                // Maps distance to the hand angle: 180 gives 130, 20 gives about -105.6, 0 gives
                // -135.
                GlobalScript.flipHandRotZ = ((180 - GlobalScript.flipAmount) / 180.0f * (-265)) + (130);

            }

            GlobalScript.turnFlipHand();

            if (!flipped && !moveBackToNeutral)
            {
                // Only the first touch is read, and only when no flip or return is running.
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

                        // The vertical part uses its absolute value, so up and down swipes flick
                        // alike; the horizontal part keeps its sign for sideways direction.
                        float y = Mathf.Abs(touchLength * ((touchEnd.y - touchOrigin.y) / Screen.height));                        

                        flickDir = new Vector3(x, y, (y / 3));

                        // Under 0.5 is too weak and no force is applied.
                        flickAmount = Mathf.Abs(flickDir.x) + Mathf.Abs(flickDir.y) + Mathf.Abs(flickDir.z);

                        // A weak flick applies no force and leaves the body kinematic, but still
                        // counts as a flip and ends after half the wait.
                        if (flickAmount < 0.5f) {
                            // too short flick

                            GlobalScript.tooWeakFlip();
                        } else {

                            // apply on high point of wine bottle
                            if ((SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR"))
                            {
                                // The force point is worked out only for a strong flick; AR scenes
                                // offset it from the bottle's position, other scenes use a fixed
                                // world point.
                                flickPoint = new Vector3((this.transform.position.x) + 0, (this.transform.position.y) + 1.008f, (this.transform.position.z) - 0.54f);
                            }
                            else
                            {
                                flickPoint = new Vector3(0, 1.008f, -0.54f);
                            }
                            

                            rb.isKinematic = false;

                            if (GlobalScript.roomSelected == "gears")
                            {
                                // The gears room turns the flick from the parent's local axes into
                                // world space.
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
                ( (flickAmount > 0.0f) && (flickAmount < 0.5f) && (Time.time - flipTime > (GlobalScript.flipWaitTime * 0.5f))) )
                || GlobalScript.flipCanceled)
            {
                flipped = false;
                firstSetOnTable = true;
                flipTime = 0;

                ez = Mathf.Round(this.transform.localEulerAngles.z);
                ex = Mathf.Round(this.transform.localEulerAngles.x);

                // Scores when rounded z is within 2 of 180 and x within 1 of 0 or 360, or the same
                // with x and z swapped; e.g. z 181, x 360 scores, as 359.6 rounds to 360.
                if ((((ez >= 178 && ez <= 182) && ((ex >= -1 && ex <= 1) || (ex >= 359 && ex <= 361)) && (this.transform.position.y >= startY - 10 )) ||
                    ((ex >= 178 && ex <= 182) && ((ez >= -1 && ez <= 1) || (ez >= 359 && ez <= 361)) && this.transform.position.y >= startY - 10))
                    && !GlobalScript.flipCanceled)
                {
                    GlobalScript.playSuccessSound();
                    GlobalScript.wineFlip += 1;
                    StartCoroutine(GlobalScript.dropCoins(32));

                    GlobalScript.wineFlipped();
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
            // placed at the bottle's position.
            if ( (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") || other.rigidbody == null) {
                checkTag = "Table";
                hitPointPos = this.transform.position;
            }
            else
            {
                checkTag = other.rigidbody.tag;
            }

            GlobalScript.soundDelta = (Time.time - GlobalScript.soundTime);

            // Speed is the summed absolute velocity components: (0.8, -0.5, 0.1) gives 1.4, above
            // the 1.2 threshold used below.
            objVel = Mathf.Abs(rb.velocity.x) + Mathf.Abs(rb.velocity.y) + Mathf.Abs(rb.velocity.z);

            // A contact whose speed equals the previous one is skipped; firstSetOnTable limits
            // effects to impacts after a touch.
            if (GlobalScript.containerSelected == "Wine" && objVel >= 1.2 && objVelPrev != objVel && ((checkTag == "Table" && !firstSetOnTable) || ( (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") && !firstSetOnTable)) )
            {
                // The first hard hit more than 0.25 s after the flick adds a camera shake; a hit
                // before that gets no effect at all, as the branch below needs firstShake cleared.
                if (firstShake && Time.time - flipTime > 0.25f)
                {
                    StartCoroutine(GlobalScript.Shake(GlobalScript.shakeTime, GlobalScript.shakeMag));
                    firstShake = false;
                    Destroy(Instantiate(Resources.Load("Sparks", typeof(GameObject)), hitPointPos, Quaternion.identity), 1.0f);
                    GlobalScript.playBounce();
                }
                else if (GlobalScript.soundDelta > 0.6f && !firstShake)
                {
                    Destroy(Instantiate(Resources.Load("Sparks", typeof(GameObject)), hitPointPos, Quaternion.identity), 1.0f);
                    GlobalScript.playBounce();
                }
            }

            objVelPrev = objVel;
        }
    }
}
