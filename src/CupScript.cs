/*
 * Handles the flippable cup much as the box is handled (swipe to force, tilt to hand angle, timed
 * end, angle check, ease back), but with wider tolerances. In the prologue rooms, each successful
 * landing at the right height also moves the room to its next stop. GlobalScript.whichStair counts
 * those steps from 0, is reset in Start and indexes the per-room target tables; when it reaches
 * numStairs, a progress event is sent and a scene load starts. resetFlip freezes the cup and
 * starts its return, and is called from both the timed end and the low-height check; statusMessage
 * shows the steps left. Start keeps the cup whichever container is selected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CupScript : MonoBehaviour
{
    private Vector3 StartPos;
    private Vector3 StartLPos;
    private Quaternion StartLRot;
    private Vector3 StartLocalScale;
    private Vector3 flickDir;
    private Vector3 flickPoint;
    /// <summary>
    /// Target room position in the prologue rooms; set on a qualifying landing and eased toward
    /// while moveRoom is set.
    /// </summary>
    private Vector3 newRoomPos;
    /// <summary>
    /// Target room angles; these start at (0,0,0), and only the preparade and postparade tables
    /// overwrite them.
    /// </summary>
    private Vector3 newRoomRot;

    private Rigidbody rb;
    private float flipTime;
    private bool firstSetOnTable = true;
    private bool firstShake = true;
    private float objVel;
    private float objVelPrev;

    private Vector2 touchOrigin = -Vector2.one;	//Used to store location of screen touch origin for mobile controls

    private float dx;
    private float dy;
    private float dz;
    private float sd;
    private float startY;
    /// <summary>
    /// Time.time at Start; set to 0 once the first status message has shown, so the message is not
    /// repeated.
    /// </summary>
    private float initialDelay;

    private bool flipped;
    private bool moveBackToNeutral;
    private float touchLength;
    private float touchStart;
    private float ex;
    private float ez;
    private float ey;
    private float flickAmount;
    private bool firstRan = false;
    /// <summary>
    /// Found by name in Start; the please-wait panel is parented to it before the scene load.
    /// </summary>
    GameObject thisCanvas;
    private bool moveRoom = false;
    /// <summary>
    /// Guards the scene load so that the please-wait panel and LoadScene run at most once per cup.
    /// </summary>
    public bool loading = false;
    /// <summary>
    /// Public, so it can be preset to skip the first status message; set true once the message
    /// shows.
    /// </summary>
    public bool initialMsg;

    GameObject pleaseWait;

    // Use this for initialization
    void Start()
    {
        thisCanvas = GameObject.Find("Canvas");

        startY = transform.position.y - 0;
        rb = GetComponent<Rigidbody>();
        firstShake = true;
        firstSetOnTable = true;
        flipTime = 0;

        flipped = false;
        StartPos = transform.position;
        StartLPos = transform.localPosition;
        StartLRot = transform.localRotation;

        StartLocalScale = transform.localScale;
        firstRan = true;
        newRoomRot = new Vector3(0,0,0);
        // Each Start begins the step sequence at row 0 of the target tables.
        GlobalScript.whichStair = 0;

        initialDelay = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // More than 1 s after Start the step count is shown once; statusMessage shows nothing
        // outside the three prologue rooms.
        if (!initialMsg && Time.time - initialDelay > 1 && initialDelay > 0) {
            statusMessage();
            initialMsg = true;
            initialDelay = 0;
        }
        // The same return as the box, but at 4*deltaTime per frame, half the box's rate.
        if (moveBackToNeutral)
        {
            if (GlobalScript.roomSelected == "gears") {
                gameObject.transform.SetParent(GlobalScript.table.transform);
            }
            gameObject.transform.localScale = StartLocalScale;
            transform.localPosition = Vector3.Lerp(transform.localPosition, StartLPos, 4 * Time.deltaTime);
            transform.localRotation = Quaternion.Lerp(transform.localRotation, StartLRot, 4 * Time.deltaTime);
            dx = Mathf.Abs(transform.localPosition.x - StartLPos.x);
            dy = Mathf.Abs(transform.localPosition.y - StartLPos.y);
            dz = Mathf.Abs(transform.localPosition.z - StartLPos.z);
            sd = dx + dy + dz;
            // The room eases at 8*deltaTime and stops once the cup snaps home, wherever the room
            // has reached by then.
            if (moveRoom) {
                GlobalScript.room.transform.position = Vector3.Lerp(GlobalScript.room.transform.position, newRoomPos, 8 * Time.deltaTime);
                GlobalScript.room.transform.localEulerAngles = Vector3.Lerp(GlobalScript.room.transform.localEulerAngles, newRoomRot, 8 * Time.deltaTime);
            }

            if (StartPos == transform.position || sd < .01f)
            {
                GlobalScript.incrementGenericFlips();
                transform.localPosition = StartLPos;
                transform.localRotation = StartLRot;
                moveBackToNeutral = false;
                moveRoom = false;
            }
        }

        if (GlobalScript.containerSelected == "Cup")
        {
            GlobalScript.flipHandRotZ = 130;
            if (rb.isKinematic == false)
            {
                GlobalScript.flipAmount = 180;
                ez = Mathf.Round(transform.localEulerAngles.z);
                ex = Mathf.Round(transform.localEulerAngles.x);
                // y is read as well, since some branches measure tilt through it.
                ey = Mathf.Round(transform.localEulerAngles.y);

                // Else-if chain: the first matching range wins. The pairs of near-identical
                // branches overlap, so the later copy never runs. A reading within 2 degrees is
                // then snapped to 0.
                if (ez >= 270 && ez <= 450 && ex >= 270 && ex <= 450 && transform.position.y >= startY - 10)
                {
                    // Example: ez 355 and ex 358 give 5 + 2 = 7.
                    GlobalScript.flipAmount = Mathf.Abs(ez - 360) + Mathf.Abs(ex - 360);
                }
                else if (ez >= -90 && ez <= 90 && ex >= 270 && ex <= 450 && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ez) + Mathf.Abs(ex - 360);
                }
                else if (ez >= 270 && ez <= 450 && ex >= -90 && ex <= 90 && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ez - 360) + Mathf.Abs(ex);
                }
                else if ((ey >= 90 && ey <= 270) && ex >= -90 && ex <= 90 && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ey - 180) + Mathf.Abs(ex);
                }
                else if ((ey >= 90 && ey <= 270) && ex >= -90 && ex <= 90 && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(ey - 180) + Mathf.Abs(ex);
                }
                else if ((ey >= 90 && ey <= 270) && ex >= 270 && ex <= 450 && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(180 - ey) + Mathf.Abs(360 - ex);
                }
                else if ((ey >= 90 && ey <= 270) && ez >= -90 && ez <= 90 && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(180 - ey) + Mathf.Abs(ez);
                }
                else if (ez >= 90 && ez <= 270 && ((ex >= 270 && ez <= 450) || (ex >= -90 && ex <= 90)) && transform.position.y >= startY - 10)
                {
                    GlobalScript.flipAmount = Mathf.Abs(180 - ez) + Mathf.Abs(ex);
                }
                // Example: ez 1 and ex 359 match the second branch with 1 + 1 = 2, which snaps to
                // 0.
                if (GlobalScript.flipAmount <= 2)
                {
                    GlobalScript.flipAmount = 0;
                }
                // Same mapping as the box: 180 gives 130 and 0 gives -135.
                GlobalScript.flipHandRotZ = (180 - GlobalScript.flipAmount) / 180 * (-265) + 130;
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
                    else if (myTouch.phase == TouchPhase.Ended && touchOrigin.x >= 0)   //Check if Vector touch position is equal to -1.
                    {
                        // Hold-time strength as for the box; a press held 0.5 s gives 1.5.
                        touchLength = 2 - (Time.time - touchStart);
                        if (touchLength < 0)
                        {
                            touchLength = 0;
                        }
                        Vector2 touchEnd = myTouch.position;

                        float x = touchLength * ((touchEnd.x - touchOrigin.x) / Screen.width);
                        // Taken as an absolute value, so a downward swipe lifts the cup just as an
                        // upward one does.
                        float y = Mathf.Abs(touchLength * ((touchEnd.y - touchOrigin.y) / Screen.height));
                        // Example: strength 1.5, no sideways move and a swipe of 40% of the height
                        // give y = 0.6, flickDir = (0, 0.75, 0.2) and flickAmount 0.95.
                        flickDir = new Vector3(x * 1.25f, y * 1.25f, y / 3);

                        if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") {
                            flickPoint = new Vector3(transform.position.x + 0, transform.position.y + 1, transform.position.z - .5445f);
                        } else {
                            flickPoint = new Vector3(0, 1, -.5445f);
                        }
                        flickAmount = Mathf.Abs(flickDir.x) + Mathf.Abs(flickDir.y) + Mathf.Abs(flickDir.z);
                        // The weak threshold is 0.4 while the end check uses 0.5, so a flick
                        // between 0.4 and 0.5 is applied and still ends after half the wait.
                        if (flickAmount < .4f)
                        {
                            GlobalScript.tooWeakFlip();
                        }
                        else
                        {
                            rb.isKinematic = false;
                            if (GlobalScript.roomSelected == "gears")
                            {
                                flickDir = transform.parent.TransformDirection(flickDir);
                            }
                            // Outside prologuePostparade the force is scaled by 0.75, so the
                            // example flick becomes (0, 0.5625, 0.15).
                            if (GlobalScript.roomSelected == "prologuePostparade") {
                                rb.AddForceAtPosition(flickDir * 1.0f, flickPoint);
                            } else {
                                rb.AddForceAtPosition(flickDir * .75f, flickPoint);
                            }
                        }
                        flipped = true;
                        flipTime = Time.time;
                        GlobalScript.showStatusWait();
                    }

                }
            }

            // Outside the prologue rooms, a cup below world height 0.5 is frozen and sent home.
            // This runs every frame while the cup stays low and leaves flipped set, so the end
            // check below still closes the flip when its timer runs out.
            if (transform.position.y < .5f && !GlobalScript.roomSelected.StartsWith("prologue")) {
                resetFlip();
            }

            // Same end conditions as the box, including the 0.5 half-wait threshold.
            if (flipped && ((flipTime > 0 && Time.time - flipTime > GlobalScript.flipWaitTime) || transform.position.y < startY - 10 || (flickAmount > 0 && flickAmount < .5f && Time.time - flipTime > GlobalScript.flipWaitTime * .5f) || GlobalScript.flipCanceled))
            {
                flipped = false;
                firstSetOnTable = true;
                flipTime = 0;

                // Readings are rounded before the tolerance test. Only the last success
                // alternative checks height, against startY - 1 rather than the -10 used
                // elsewhere.
                ez = Mathf.Round(transform.localEulerAngles.z);
                ex = Mathf.Round(transform.localEulerAngles.x);
                ey = Mathf.Round(transform.localEulerAngles.y);
                // The cup has wider tolerances than the box, about 15 degrees around 180 and 5
                // around 0/360. An upside-down reading can come through y as well as through x or
                // z, but a turn about y alone leaves the cup upright, so z must read 180 too.
                if (((ey >= 165 && ey <= 195) && ((ex >= -5 && ex <= 5) || (ex >= 357 && ex <= 363)) && ez >= 165 && ez <= 195) || ((ex >= -5 && ex <= 5 && ez >= 165 && ez <= 195) || (ex >= 357 && ex <= 363 && ez >= 165 && ez <= 195) || (ex >= 165 && ex <= 195 && ((ez >= -5 && ez <= 5) || (ez >= 357 && ez <= 363)) && transform.position.y >= startY - 1)))
                {
                    if (!GlobalScript.flipCanceled)
                    {
                        // A cup success drops 4 coins, where the box drops 16.
                        GlobalScript.cupFlip++;
                        GlobalScript.playSuccessSound();
                        StartCoroutine(GlobalScript.dropCoins(4));
                        GlobalScript.cupFlipped();

                        // && binds tighter than ||, so each room is paired with its own height
                        // test. Redstairs needs a landing more than 0.08 above startY, preparade
                        // anything above startY - 0.5, and postparade more than 0.1 above. For
                        // example, with startY 1.0, a redstairs landing at 1.1 passes.
                        if (GlobalScript.roomSelected == "prologueRedstairs" && transform.position.y > startY + .08f || GlobalScript.roomSelected == "prologuePreparade" && transform.position.y > startY - .5f || GlobalScript.roomSelected == "prologuePostparade" && transform.position.y > startY + .1f) {
                            if (GlobalScript.roomSelected == "prologueRedstairs") {
                                // Redstairs shifts the room by a fixed offset from its current
                                // position, 0.129 down and 0.275 back in z, so every step repeats
                                // the same shift; newRoomRot keeps its value.
                                newRoomPos = new Vector3(GlobalScript.room.transform.position.x, GlobalScript.room.transform.position.y - .129f, GlobalScript.room.transform.position.z - .275f);
                            }
                            if (GlobalScript.roomSelected == "prologuePreparade") {
                                // Row whichStair of each table is read before the increment below,
                                // so the first landing uses row 0; the columns are x, y and z.
                                newRoomPos = new Vector3(GlobalScript.preparadePos[GlobalScript.whichStair,0],GlobalScript.preparadePos[GlobalScript.whichStair,1],GlobalScript.preparadePos[GlobalScript.whichStair,2]);
                                newRoomRot = new Vector3(GlobalScript.preparadeRot[GlobalScript.whichStair,0],GlobalScript.preparadeRot[GlobalScript.whichStair,1],GlobalScript.preparadeRot[GlobalScript.whichStair,2]);
                            }
                            if (GlobalScript.roomSelected == "prologuePostparade") {
                                newRoomPos = new Vector3(GlobalScript.postparadePos[GlobalScript.whichStair,0],GlobalScript.postparadePos[GlobalScript.whichStair,1],GlobalScript.postparadePos[GlobalScript.whichStair,2]);
                                newRoomRot = new Vector3(GlobalScript.postparadeRot[GlobalScript.whichStair,0],GlobalScript.postparadeRot[GlobalScript.whichStair,1],GlobalScript.postparadeRot[GlobalScript.whichStair,2]);
                            }

                            // The room begins easing in the return stage, which runs from the next
                            // frame once resetFlip sets moveBackToNeutral.
                            moveRoom = true;
                            GlobalScript.whichStair ++;
                            // After the last step (for example, numStairs 3 with the third landing
                            // taking whichStair to 3), progress slot 0 rises and is sent as a log
                            // event keyed by sm_locknames[0].
                            if (GlobalScript.whichStair >= GlobalScript.numStairs) {
                                GameSparksManager.sm_progress[0]++;
                                Debug.Log("saving GameSparksManager.sm_progress[0] = " + GameSparksManager.sm_progress[0]);
                                new GameSparks.Api.Requests.LogEventRequest().SetEventKey(GameSparksManager.sm_locknames[0]).SetEventAttribute("scorer", GameSparksManager.sm_progress[0]).Send((setFlipsResponse) => {
                                    // Errors are only logged; the scene load below runs whether or
                                    // not the send succeeded.
                                    if (setFlipsResponse.HasErrors) { Debug.Log("FLIPIT nul - setting " + GameSparksManager.sm_locknames[0] + " set didn't work : " + setFlipsResponse.Errors.JSON); }

                                    if (!loading) {
                                        loading = true;
                                        // The panel is created at the origin and attached to the
                                        // canvas, then centred and given unit scale in canvas
                                        // space before the load starts.
                                        pleaseWait = Instantiate(Resources.Load("PleaseWait", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                                        pleaseWait.transform.parent = thisCanvas.transform;
                                        pleaseWait.transform.localPosition = new Vector3(0f, 0f, 0f);
                                        pleaseWait.transform.localScale = new Vector3(1f, 1f, 1f);
                                        GlobalScript.LoadScene(12);
                                    }
                                });
                            } else {
                                // When more steps remain, the remaining count is shown.
                                statusMessage();
                            }
                        }

                    }
                    else {
                        GlobalScript.prevFlipped = false;
                    }
                }
                else
                {
                    GlobalScript.prevFlipped = false;
                }
                // Every flip that reaches the end check goes through resetFlip, whether it
                // succeeded or not.
                resetFlip();
            }
        }
    }

    /// <summary>
    /// Clears any cancel, starts the return, clears the velocities and then freezes the body,
    /// restores the flip-it status and re-arms the shake. It does not clear flipped; the end check
    /// does that before calling it.
    /// </summary>
    private void resetFlip() {
        Debug.Log(" - - - - - - - - - - - - - - - - - - - - - set movebacktoneutral to true - - - - - - - - - - - - - - - - - - - - - ");
        GlobalScript.flipCanceled = false;

        moveBackToNeutral = true;

        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        rb.isKinematic = true;
        GlobalScript.showStatusFlipit();
        firstShake = true;
    }

    /// <summary>
    /// Example: numStairs 5 and whichStair 2 in prologuePostparade show "Flip cup up shelves."
    /// followed by "3 flip(s) left".
    /// </summary>
    void statusMessage() {
        if (GlobalScript.roomSelected == "prologueRedstairs" || GlobalScript.roomSelected == "prologuePreparade" || GlobalScript.roomSelected == "prologuePostparade")        {
            string msgText = "Flip cup up stairs.\n";
            if (GlobalScript.roomSelected == "prologuePreparade") {
                msgText = "Flip cup down shelves.\n";
            }
            if (GlobalScript.roomSelected == "prologuePostparade") {
                msgText = "Flip cup up shelves.\n";
            }
            GlobalScript.showMessage(msgText + (GlobalScript.numStairs - GlobalScript.whichStair) + " flip(s) left");
        }
    }

    /// <summary>
    /// Same hit effects as the box, gated on the cup being the selected container.
    /// </summary>
    void OnCollisionEnter(Collision other) {
        if (firstRan) {
            ContactPoint contact = other.contacts[0];
            Vector3 sparkLocation = contact.point;

            string tag;
            if (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR" || other.rigidbody == null) {
                tag = "Table";
                sparkLocation = transform.position;
            } else {
                tag = other.rigidbody.tag;
            }

            GlobalScript.soundDelta = Time.time - GlobalScript.soundTime;
            objVel = Mathf.Abs(rb.velocity.x) + Mathf.Abs(rb.velocity.y) + Mathf.Abs(rb.velocity.z);
            // Effects need a summed speed of at least 0.75 that also differs from the previous
            // hit's value.
            if (GlobalScript.containerSelected == "Cup" && objVel >= .75 && objVelPrev != objVel) {
                if ((tag == "Table" && !firstSetOnTable) || ((SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") && !firstSetOnTable)) {
                    if (firstShake && Time.time - flipTime > .2f) {

                        StartCoroutine(GlobalScript.Shake(GlobalScript.shakeTime, GlobalScript.shakeMag));
                        firstShake = false;
                        Destroy(Instantiate(Resources.Load("Sparks",typeof(GameObject)), sparkLocation, Quaternion.identity), 1f);
                        GlobalScript.playBounce();
                    }
                    else {
                        if (GlobalScript.soundDelta > .5f) {
                            Destroy(Instantiate(Resources.Load("Sparks",typeof(GameObject)), sparkLocation, Quaternion.identity), 1f);
                            GlobalScript.playBounce();
                        }
                    }
                }
            }
            objVelPrev = objVel;
        }
    }
}
