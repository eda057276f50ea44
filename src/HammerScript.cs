/*
 * Turns a one-finger swipe into a push on the hammer's rigidbody and lets physics fly it. After a
 * wait or a fall, it reads the hammer's rotation to decide whether it landed upside down. In
 * flight the rotation feeds GlobalScript.flipAmount and flipHandRotZ for turnFlipHand. Each
 * finished attempt freezes the body and eases it back to the pose stored in Start, and touches are
 * ignored until that ends. Table impacts add sparks, bounce sounds and one shake per flip, all
 * coordinated through GlobalScript statics.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using GameSparks.Core;
using GameSparks.Api;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

using Facebook.Unity;


using System;
using UnityEngine.EventSystems;

public class HammerScript : MonoBehaviour {
    private Vector3 StartPos;
    /// <summary>
    /// Local pose and scale from Start, restored after each attempt. SetParent keeps the world
    /// transform by default, so the local scale is reapplied after the gears room reparents.
    /// </summary>
    private Vector3 StartLPos;
    private Quaternion StartLRot;
    private Vector3 StartLocalScale;
    private Vector3 flickDir;
    private Vector3 flickPoint;

    Rigidbody rb;

	float flipTime = 0f;

	/// <summary>
	/// False once a touch begins and true again after each attempt; while true, collisions make no
	/// sparks or sound.
	/// </summary>
	private bool firstSetOnTable = true;

	float objVel;
	float objVelPrev;
	float dx;
	float dy;
	float dz;

	float sd;

	float startY;

	bool firstShake = true;

	bool flipped = false;

	bool moveBackToNeutral = false;

	/// <summary>
	/// Stays at -1 until a touch begins, so the x &gt;= 0 test rejects an Ended phase that has no
	/// recorded Began.
	/// </summary>
	private Vector2 touchOrigin = -Vector2.one;

	float touchLength;

    float touchStart;

    float ex;
    float ez;

    float flickAmount = 0;

    bool firstRan = false;

    // Use this for initialization
    void Start () {

        if (GlobalScript.containerSelected == "Hammer") {

            startY = transform.position.y;

            rb = GetComponent<Rigidbody> ();

            firstShake = true;

            firstSetOnTable = true;

            flipTime = 0f;

            flipped = false;

            StartPos = transform.position;

            StartLPos = transform.localPosition;
            StartLRot = transform.localRotation;

            StartLocalScale = transform.localScale;

            firstRan = true;

        } else {

            Destroy (gameObject);

        }

    }

    // Update is called once per frame
    void Update () {

        // At 60 fps, 8 * deltaTime shrinks the gap by about 13% a frame, so a 1 unit gap needs
        // roughly 33 frames to pass the 0.01 test. Rotation is not measured; it is snapped at the
        // end.
        if (moveBackToNeutral) {

            if (GlobalScript.roomSelected == "gears") {
                gameObject.transform.SetParent(GlobalScript.table.transform);
            }

            gameObject.transform.localScale = StartLocalScale;

            transform.localPosition = Vector3.Lerp(transform.localPosition, StartLPos, 8f * Time.deltaTime);
            transform.localRotation = Quaternion.Lerp(transform.localRotation, StartLRot, 8f * Time.deltaTime);

            dx = System.Math.Abs(transform.localPosition.x - StartLPos.x);
            dy = System.Math.Abs(transform.localPosition.y - StartLPos.y);
            dz = System.Math.Abs(transform.localPosition.z - StartLPos.z);

            sd = dx + dy + dz;

            if (StartPos == transform.position || sd < 0.01f) {

                GlobalScript.incrementGenericFlips();

                transform.localPosition = StartLPos;
                transform.localRotation = StartLRot;

                moveBackToNeutral = false;

            }
        }

        if (GlobalScript.containerSelected == "Hammer") {

            GlobalScript.flipHandRotZ = 130f;

            // The body is non-kinematic only from a strong flick until the attempt ends, so the
            // hand tracks rotation in flight and rests at 130 otherwise.
            if (!rb.isKinematic) {

                GlobalScript.flipAmount = 180f;

                // localEulerAngles lies in 0..360, so the ranges reaching 450 or -90 act as
                // 270..360 and 0..90. Each case sums the distance from upside down, and later
                // matches overwrite earlier ones. Example: ez 170, ex 355 gives 10 + 5 = 15, and a
                // result of 2 or less becomes 0.
                ez = Mathf.Round (transform.localEulerAngles.z);
                ex = Mathf.Round (transform.localEulerAngles.x);

                if (ez >= 90 && ez <= 270 && ex >= 270 && ex <= 450 && transform.position.y >= startY-10f) {

                    GlobalScript.flipAmount = Mathf.Abs (ez - 180f) + Mathf.Abs (ex - 360f);
                }

                if (ez >= 90 && ez <= 270 && ex >= -90 && ex <= 90 && transform.position.y >= startY-10f) {

                    GlobalScript.flipAmount = Mathf.Abs (ez - 180f) + Mathf.Abs (ex);
                }

                if (ex >= 90 && ex <= 270 && ez >= 270 && ez <= 450 && transform.position.y >= startY-10f) {

                    GlobalScript.flipAmount = Mathf.Abs (ex - 180f) + Mathf.Abs (ez - 360f);
                }

                if (ex >= 90 && ex <= 270 && ez >= -90 && ez <= 90 && transform.position.y >= startY-10f) {

                    GlobalScript.flipAmount = Mathf.Abs (ex - 180f) + Mathf.Abs (ez);
                }

                if (GlobalScript.flipAmount <= 2f) {
                    GlobalScript.flipAmount = 0f;
                }

                // Maps flipAmount 180 to 130, 90 to -2.5 and 0 to -135.
                GlobalScript.flipHandRotZ = (180f - GlobalScript.flipAmount)/180f * -265f + 130f;
            }

            GlobalScript.turnFlipHand ();

		    if (!flipped & !moveBackToNeutral) {

			    if (Input.touchCount > 0){

                    Touch touch = Input.touches[0];

				    if (touch.phase == TouchPhase.Began){

				    	firstSetOnTable = false;

                        touchOrigin = touch.position;

                        touchStart = Time.time;

				    }else if (touch.phase == TouchPhase.Ended && touchOrigin.x >= 0f) { //added x >= 0 because of bug where after splitting pot, it executes this part of code too.

                        // Quicker swipes score higher: 0.5 s gives 1.5, and 2 s or more gives 0,
                        // which produces a zero flick.
                        touchLength = 2f - (Time.time - touchStart);

                        if (touchLength < 0f) {
                            touchLength = 0f;
                        }

                        Vector2 touchEnd = touch.position;

                        float swipeUpXAmount = touchLength * ((touchEnd.x - touchOrigin.x) / Screen.width);

                        float swipePower = Mathf.Abs (touchLength * ((touchEnd.y - touchOrigin.y) / Screen.height));

                        // Example: a 0.5 s swipe up half the screen with no sideways motion gives
                        // swipePower 0.75 (the vertical part is made absolute), flickDir (0,
                        // 0.5625, 0.5625), flickAmount 1.125 and a force of about (0, 84.4, 84.4).
                        flickDir = new Vector3 (swipeUpXAmount*0.25f, swipePower*0.75f, swipePower*0.75f);

                        flickAmount = Mathf.Abs (flickDir.x) + Mathf.Abs (flickDir.y) + Mathf.Abs (flickDir.z);

                        // A flick under 0.5 gets no force but still counts as an attempt, which
                        // resolves after half the wait.
                        if (flickAmount < 0.5f) {

                            GlobalScript.tooWeakFlip();

                        } else {

                            // AddForceAtPosition takes a world point, so AR scenes offset it from
                            // the hammer's current position. A point away from the centre of mass
                            // also spins the body.
                            if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") {
                                flickPoint = new Vector3(transform.position.x + 0f, transform.position.y + 1.3f, transform.position.z - 0.45f);
                            } else {
                                flickPoint = new Vector3(0f, 1.3f, -0.45f);
                            }

                            rb.isKinematic = false;

                            if (GlobalScript.roomSelected == "gears") {

                                flickDir = this.transform.parent.TransformDirection(flickDir);

                            }

                            rb.AddForceAtPosition(flickDir*150f, flickPoint);
                        }

                        flipped = true;

                        flipTime = Time.time;

                        GlobalScript.checkFlipCounter();

                        GlobalScript.showStatusWait();

                        firstShake = true;

                    }
                }

			}

            // Ends an attempt after flipWaitTime, after a fall 10 units below startY, or after
            // half the wait for a weak flick; a flickAmount of exactly 0 waits the full time. By
            // operator precedence, a set flipCanceled enters this block on its own.
            if (
				flipped && (
				(flipTime > 0 && (Time.time - flipTime) > GlobalScript.flipWaitTime) || transform.position.y < startY-10f || (flickAmount > 0f && flickAmount < 0.5f && (Time.time - flipTime) > GlobalScript.flipWaitTime*0.50f)) || GlobalScript.flipCanceled
			) {

				flipped = false;

				firstSetOnTable = true;

				flipTime = 0;

				ez = Mathf.Round(transform.localEulerAngles.z);
				ex = Mathf.Round(transform.localEulerAngles.x);

                // Needs one axis within 8 degrees of 180 and the other within 1 degree of 0 or
                // 360. Example: z 185, x 359 lands; z 185, x 3 fails.
                if ((ez >= 172 && ez <= 188 && ((ex >= -1 && ex <= 1) || (ex >= 359 && ex <= 361)) && transform.position.y >= startY - 10f) ||
                    ((ex >= 172 && ex <= 188) && ((ez >= -1 && ez <= 1) || (ez >= 359 && ez <= 361))) && transform.position.y >= startY - 10f) {

                    if (!GlobalScript.flipCanceled){

                        GlobalScript.playSuccessSound();

                        GlobalScript.hammerFlip += 1;

                        StartCoroutine(GlobalScript.dropCoins(50));

                        GlobalScript.hammerFlipped();

                    } else {

                        GlobalScript.prevFlipped = false;

                    }

                } else {
                    // InaRowStatusScript and neongrid read prevFlipped to choose between the
                    // in-a-row payout and the normal payout.
                    GlobalScript.prevFlipped = false;
                }

                GlobalScript.flipCanceled = false;

                moveBackToNeutral = true;

                rb.velocity = Vector3.zero;
                rb.angularVelocity = Vector3.zero;
                rb.isKinematic = true;

                GlobalScript.showStatusFlipit();

            }
        }
    }

    void OnCollisionEnter(Collision other){

        if (firstRan) {

            string hitObj;

            ContactPoint contact = other.contacts[0];

            Vector3 pos = contact.point;

            // AR scenes and colliders without a rigidbody count as the table, and their effects
            // are placed at the hammer itself.
            if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR" || other.rigidbody == null) {
                hitObj = "Table";
                pos = transform.position;
            } else {
                hitObj = other.rigidbody.tag;
            }

            GlobalScript.soundDelta = Time.time - GlobalScript.soundTime;

            objVel = System.Math.Abs(rb.velocity.x) + System.Math.Abs(rb.velocity.y) + System.Math.Abs(rb.velocity.z);

            // Needs the hammer selected, a summed axis speed of at least 0.75, a speed different
            // from the previous collision's, and a touch since the last attempt. Outside AR the
            // other body must also be tagged Table.
            if (GlobalScript.containerSelected == "Hammer" && objVel >= 0.75 && objVelPrev != objVel && ((hitObj == "Table" && !firstSetOnTable) || (((SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") && !firstSetOnTable)))) {

                // Only the first qualifying hit more than 0.2 s after the flick shakes. Later hits
                // give sparks and sound once 0.4 s have passed since soundTime.
                if (firstShake && (Time.time - flipTime) > 0.2f){

                     StartCoroutine(GlobalScript.Shake(GlobalScript.shakeTime, GlobalScript.shakeMag));

                    GameObject sparks = Instantiate(Resources.Load("Sparks", typeof(GameObject)), pos, Quaternion.identity) as GameObject;

                    Destroy(sparks,1f);

                    firstShake = false;

                    GlobalScript.playBounce();

                } else if (GlobalScript.soundDelta > 0.4f) {

                    GameObject sparks = Instantiate(Resources.Load("Sparks", typeof(GameObject)), pos, Quaternion.identity) as GameObject;

                    Destroy(sparks,1f);

                    GlobalScript.playBounce();
                }

            }

            objVelPrev = objVel;

        }

    }

}
