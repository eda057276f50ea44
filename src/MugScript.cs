/*
 * Turns a one-finger swipe into an unscaled push on the mug's rigidbody and lets physics fly it.
 * After a wait or a fall, it reads the mug's rotation to decide whether it landed within 2 degrees
 * of upside down. In flight the rotation feeds GlobalScript.flipAmount and flipHandRotZ. Each
 * finished attempt freezes the body, starts dropCoins(2) on success, and eases the mug back to the
 * pose stored in Start before touches count again. Table impacts add sparks, bounce sounds and one
 * shake per flip through GlobalScript statics.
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

public class MugScript : MonoBehaviour {
    private Vector3 StartPos;
    /// <summary>
    /// Local pose and scale from Start. The scale is reapplied on each frame of the return because
    /// SetParent keeps the world transform by default.
    /// </summary>
    private Vector3 StartLPos;
    private Quaternion StartLRot;
    private Vector3 StartLocalScale;
    private Vector3 flickDir;
    private Vector3 flickPoint;

    Rigidbody rb;

	float flipTime = 0f;

	/// <summary>
	/// True at Start and after each attempt, and false once a touch begins; while true, collisions
	/// make no sparks or sound.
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
	/// Stays at -1 until a touch begins, which the x &gt;= 0 test relies on.
	/// </summary>
	private Vector2 touchOrigin = -Vector2.one;

	float touchLength;

    float touchStart;

    float ex;
    float ez;

    float flickAmount = 0;

    public float t1;
    public float t2;

    bool firstRan = false;

    // Use this for initialization
    void Start () {

        if (GlobalScript.containerSelected == "Mug") {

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

            // Any container other than Mug removes this object at the end of the frame; the
            // script stops first, so Update never runs without rb.
            enabled = false;
            Destroy (gameObject);

        }

    }

    // Update is called once per frame
    void Update () {

        // Eases back at 8 * deltaTime, about 13% of the gap per frame at 60 fps. It snaps once the
        // summed axis distance drops under 0.01 and counts one generic flip.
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

        // Not gated on the container here, because Start disables the script for any other
        // container.
        GlobalScript.flipHandRotZ = 130f;

        if (!rb.isKinematic) {

            GlobalScript.flipAmount = 180f;

            ez = Mathf.Round (transform.localEulerAngles.z);
            ex = Mathf.Round (transform.localEulerAngles.x);

            // localEulerAngles lies in 0..360, so these ranges act as 270..360 and 0..90. Each
            // case sums the distance from upside down, and later matches overwrite earlier ones.
            // Example: ez 185, ex 2 gives 5 + 2 = 7.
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

            GlobalScript.flipHandRotZ = (180f - GlobalScript.flipAmount)/180f * -265f + 130f;
        }

		// Swipes count only between attempts; the else branch turns the hand only while the mug is
		// flying or returning.
		if (!flipped & !moveBackToNeutral) {

            if (Input.touchCount > 0){

                Touch touch = Input.touches[0];

                if (touch.phase == TouchPhase.Began){

                    firstSetOnTable = false;

                    touchOrigin = touch.position;

                    touchStart = Time.time;

                }else if (touch.phase == TouchPhase.Ended && touchOrigin.x >= 0) { //added x >= 0 because of bug where after splitting pot, it executes this part of code too.

                    // Quicker swipes weigh more: 0.5 s gives 1.5, and 2 s or longer gives 0.
                    touchLength = 2f - (Time.time - touchStart);

                    if (touchLength < 0f) {
                        touchLength = 0f;
                    }

                    Vector2 touchEnd = touch.position;

                    float swipeUpXAmount = touchLength * ((touchEnd.x - touchOrigin.x) / Screen.width);

                    float swipePower = Mathf.Abs (touchLength * ((touchEnd.y - touchOrigin.y) / Screen.height));

                    // Example: a 0.5 s swipe up half the screen with no sideways motion gives
                    // swipePower 0.75, flickDir (0, 0.75, 0.25) and flickAmount 1.0, applied as
                    // that force with no multiplier. Vertical distance is absolute, so swiping
                    // down also lifts.
                    flickDir = new Vector3 (swipeUpXAmount, swipePower, swipePower/3f);

                    // AddForceAtPosition takes a world point, so AR scenes offset it from the
                    // mug's current position and other scenes use a fixed point.
                    if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") {
                        flickPoint = new Vector3(transform.position.x + 0f, transform.position.y + 1.008f, transform.position.z - 0.53f);
                    } else {
                        flickPoint = new Vector3(0f, 1.008f, -0.53f);
                    }

                    flickAmount = Mathf.Abs (flickDir.x) + Mathf.Abs (flickDir.y) + Mathf.Abs (flickDir.z);

                    // Under 0.5 no force is applied, yet the attempt still starts and later
                    // resolves after half the wait.
                    if (flickAmount < 0.5f) {

                        GlobalScript.tooWeakFlip();

                    } else {

                        rb.isKinematic = false;

                        if (GlobalScript.roomSelected == "gears") {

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
		} else {

            GlobalScript.turnFlipHand ();

        }

        // Ends after flipWaitTime, after a fall 10 units below startY, or after half the wait for
        // a weak flick; a flickAmount of exactly 0 waits the full time. By operator precedence, a
        // set flipCanceled enters even with no flip under way.
        if (
            flipped && (
                (flipTime > 0f && (Time.time - flipTime) > GlobalScript.flipWaitTime) || transform.position.y < startY-10f || (flickAmount > 0f && flickAmount < 0.5f && (Time.time - flipTime) > GlobalScript.flipWaitTime*0.50f)) || GlobalScript.flipCanceled
            ) {


            flipped = false;

            firstSetOnTable = true;

            flipTime = 0;

            // The helicopter room judges the landing by world angles; other rooms use angles
            // relative to the parent.
            if (GlobalScript.roomSelected == "helicopter") {

                ez = Mathf.Round (transform.eulerAngles.z);
                ex = Mathf.Round (transform.eulerAngles.x);

            } else {

                ez = Mathf.Round (transform.localEulerAngles.z);
                ex = Mathf.Round (transform.localEulerAngles.x);

            }

            // Needs one axis within 2 degrees of 180 and the other within 1 degree of 0 or 360.
            // Example: z 181, x 360 lands; z 184, x 0 fails.
            if ((ez >= 178 && ez <= 182 && ((ex >= -1 && ex <= 1) || (ex >= 359 && ex <= 361)) && transform.position.y >= startY-10f) || 
                ((ex >= 178 && ex <= 182) && ((ez >= -1 && ez <= 1) || (ez >= 359 && ez <= 361))) && transform.position.y >= startY-10f) {

                if (!GlobalScript.flipCanceled){

                    GlobalScript.playSuccessSound ();

                    GlobalScript.mugFlip += 1;

                    StartCoroutine(GlobalScript.dropCoins (2));

                    GlobalScript.mugFlipped();

                } else {

                    GlobalScript.prevFlipped = false;

                }

            } else {

                // InaRowStatusScript and neongrid read prevFlipped to pick the in-a-row payout or
                // the normal payout.
                GlobalScript.prevFlipped = false;

            }

            GlobalScript.flipCanceled = false;

            moveBackToNeutral = true;

            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            rb.isKinematic = true;


            GlobalScript.showStatusFlipit();

            firstShake = true;

        }

    }

    void OnCollisionEnter(Collision other){

        if (firstRan) {

            string hitObj;

            ContactPoint contact = other.contacts[0];

            Vector3 pos = contact.point;

            // AR scenes and colliders without a rigidbody count as the table, and their effects
            // are placed at the mug itself.
            if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR" || other.rigidbody == null) {
                hitObj = "Table";
                pos = transform.position;
            } else {
                hitObj = other.rigidbody.tag;
            }

            GlobalScript.soundDelta = Time.time - GlobalScript.soundTime;

            objVel = System.Math.Abs(rb.velocity.x) + System.Math.Abs(rb.velocity.y) + System.Math.Abs(rb.velocity.z);

            // Needs a summed axis speed of at least 0.75, a speed different from the previous
            // collision's, and a touch since the last attempt. Outside AR the other body must be
            // tagged Table.
            if (GlobalScript.containerSelected == "Mug" && objVel >= 0.75 && objVelPrev != objVel && ((hitObj == "Table" && !firstSetOnTable) || (((SceneManager.GetActiveScene().name == "cupwarsAR" || SceneManager.GetActiveScene().name == "cupwarsARKit") && !firstSetOnTable)))) {

                // Only the first qualifying hit more than 0.5 s after a flick shakes, and flipTime
                // is 0 between attempts, which rules the shake out then. Later hits get sparks and
                // sound once 0.6 s have passed since soundTime.
                if (firstShake && (Time.time - flipTime) > 0.5f && flipTime > 0f){

                    StartCoroutine(GlobalScript.Shake(GlobalScript.shakeTime, GlobalScript.shakeMag));

                    GameObject sparks = Instantiate(Resources.Load("Sparks", typeof(GameObject)), pos, Quaternion.identity) as GameObject;

                    Destroy(sparks,1f);

                    firstShake = false;

                    GlobalScript.playBounce();

                } else if (GlobalScript.soundDelta > 0.6f) {

                    GameObject sparks = Instantiate(Resources.Load("Sparks", typeof(GameObject)), pos, Quaternion.identity) as GameObject;

                    Destroy(sparks,1f);

                    GlobalScript.playBounce();

                }

            }

            objVelPrev = objVel;

        }

    }

}
