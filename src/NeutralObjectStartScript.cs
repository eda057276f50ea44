/*
 * Drives one flippable object through a swipe-to-flip cycle and shares its state with other
 * scripts through GlobalScript statics. While the body is kinematic and idle, Update reads the
 * first touch and, on release, turns swipe speed and direction into a force at a point and
 * switches physics on. While physics runs, each frame maps the rounded Euler angles to
 * GlobalScript.flipAmount, which sets the flip hand. After flipWaitTime, a fall or a cancel, the
 * final angles are checked against a landing pose for this object's name, and the body is then
 * frozen and eased back to its start pose.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NeutralObjectStartScript : MonoBehaviour
{	
	/// <summary>
	/// World position at Start; matching it again ends the return to neutral.
	/// </summary>
	private Vector3 StartPos;
	/// <summary>
	/// Local pose and scale captured at Start, which the return to neutral eases back to.
	/// </summary>
	private Vector3 StartLPos;
	private Quaternion StartLRot;
	private Vector3 StartLocalScale;
	private Vector3 flickDir;
	private Vector3 flickPoint;
	private Vector3 newRoomPos;
	private Quaternion newRoomRot;
	/// <summary>
	/// False from a touch's Began phase until the flip resolves; collision effects only play while
	/// it is false.
	/// </summary>
	private bool firstSetOnTable = true;
	/// <summary>
	/// Re-armed after each flip so only the first qualifying hit of a flip shakes the camera.
	/// </summary>
	private bool firstShake = true;
	private Rigidbody rb; 
	private float flipTime;
	private float objVel, objVelPrev; 
	private float dx;
	private float dy;
	private float dz;
	private float sd;
	/// <summary>
	/// Baseline height: dropping more than 10 units below it ends the flip and stops flipAmount
	/// updates.
	/// </summary>
	private float startY; 
	/// <summary>
	/// True from swipe release until the flip resolves, and blocks new swipes meanwhile.
	/// </summary>
	private bool flipped; 
	private bool moveBackToNeutral; 
	/// <summary>
	/// A negative x marks that no Began phase has been seen yet, so an Ended phase is ignored.
	/// </summary>
	private Vector2 touchOrigin = -Vector2.one;
	private float touchLength, touchStart; 
	private float ex;
	private float ez;
	private float flickAmount;
	/// <summary>
	/// Set in Start; OnCollisionEnter does nothing until then.
	/// </summary>
	private bool firstRan; 
	/// <summary>
	/// Once set, the room eases toward newRoomPos and newRoomRot during every later return to
	/// neutral.
	/// </summary>
	private bool moveRoom = false; 
	/// <summary>
	/// Limits the win scene load and its PleaseWait overlay to a single time.
	/// </summary>
	private bool loading = false;

	private GameObject pleaseWait;
	private GameObject thisCanvas; 

	void Start()
	{
		thisCanvas = GameObject.Find ("Canvas"); 
		rb = GetComponent<Rigidbody> ();
		startY = transform.position.y;
		firstShake = true;
		firstSetOnTable = true;
		flipTime = 0;
		flipped = false;
		StartPos = transform.position;
		StartLPos = transform.localPosition;
		StartLRot = transform.localRotation;
		StartLocalScale = transform.localScale;
		ex = Mathf.Round(transform.localEulerAngles.x);
		ez = Mathf.Round(transform.localEulerAngles.z);
		firstRan = true;
		newRoomRot = new Quaternion (0, 0, 0, 0);
		// The subtraction runs before the string concatenation, so with numStairs 5 and whichStair
		// 0 the text is "5 flip(s) left".
		if (GlobalScript.roomSelected == "redstairs" || GlobalScript.roomSelected == "preparade")
		{
			GlobalScript.showMessage (GlobalScript.numStairs - GlobalScript.whichStair + " flip(s) left"); 
		}
	}

	void Update()
	{
		// Return to neutral: each frame the local pose covers a fraction 8 * deltaTime of the
		// remaining gap, so it slows as it nears the start pose and needs the snap below to
		// finish.
		if (moveBackToNeutral)
		{
			if (GlobalScript.roomSelected == "gears") {
				// In the gears room the object is put back under the table so the local start pose
				// is measured against it.
				this.gameObject.transform.SetParent (GlobalScript.table.transform);
			}
			// SetParent keeps the world transform by default, which can change localScale;
			// restoring the captured scale undoes that.
			this.gameObject.transform.localScale = StartLocalScale; 
			transform.localPosition = Vector3.Lerp(transform.localPosition, StartLPos, 8 * Time.deltaTime);
			transform.localRotation = Quaternion.Lerp(transform.localRotation, StartLRot, 8 * Time.deltaTime);
			dx = Mathf.Abs(transform.localPosition.x - StartLPos.x);
			dy = Mathf.Abs(transform.localPosition.y - StartLPos.y);
			dz = Mathf.Abs(transform.localPosition.z - StartLPos.z);
			// Sum of per-axis gaps; below 0.01 the pose is snapped exactly, the return ends and
			// one generic flip is counted.
			sd = dx + dy + dz;
			if (moveRoom) {
				GlobalScript.room.transform.position = Vector3.Lerp (GlobalScript.room.transform.position, newRoomPos, 8 * Time.deltaTime); 
				GlobalScript.room.transform.rotation = Quaternion.Lerp (GlobalScript.room.transform.rotation, newRoomRot, 8 * Time.deltaTime); 
			}
			if(StartPos == transform.position | sd < 0.01f)
			{   
				GlobalScript.incrementGenericFlips (); 
				transform.localPosition = StartLPos;
		    	transform.localRotation = StartLRot;
				moveBackToNeutral = false;
			}
		}

		// Resting value for the hand; it is only replaced while the body is under physics.
		GlobalScript.flipHandRotZ = 130f;
		// Euler angles come back as 0 to 360, so windows that cross 0 use "at least a or at most
		// b" tests; each name has its own scoring, and other names keep flipAmount 0.
		if (!(rb.isKinematic)) {
			GlobalScript.flipAmount = 0;
			ex = Mathf.Round (transform.localEulerAngles.x); 
			ez = Mathf.Round (transform.localEulerAngles.z);  
			if (name == "dumptruck" || name == "pencil" || name == "monitor" || name == "pitcher" || name == "card") {
				
				if ((ex >= 45 && ex <= 130) && (ez >= 225 && ez <= 305) && (transform.position.y >= startY - 10)) {
					// Example: ex 90 and ez 270 give 90 + 90 = 180.
					GlobalScript.flipAmount = Mathf.Abs (ex) + Mathf.Abs (ez - 180);
				} else {
					if (ex >= 45 && ex <= 130 && !(ez >= 225 && ez <= 305) && (transform.position.y >= startY - 10)) {
						// Mirrors tilt past 90 so the score peaks at 90: ex 120 gives (90 - 30) *
						// 2 = 60, and ex 60 gives 120.
						if (ex > 90) {
							GlobalScript.flipAmount = ((90 - (ex - 90))) * 2; 
						} else {
							GlobalScript.flipAmount = Mathf.Abs (ex * 2);
						}
					}
					if (!(ex >= 45 && ex <= 130) && (ez >= 225 && ez <= 305) && (transform.position.y >= startY - 10)) {
						// Example: ez 270 gives 2 * 90 = 180.
						GlobalScript.flipAmount = 2 * Mathf.Abs (ez - 180);
					}
				}
			} else if (name == "marker") {
				if ((ex >= 275 || ex <= 85) && (ez >= 185 && ez <= 355) && (transform.position.y >= startY - 10)) {
					if (ex >= 275) {
						// Example: ex 300 and ez 250 give 60 + 20 = 80.
						GlobalScript.flipAmount = Mathf.Abs (ex - 360) + Mathf.Abs (ez - 270);
					}
					if (ex <= 85) {
						GlobalScript.flipAmount = Mathf.Abs (ex) + Mathf.Abs (ez - 270);
					}
				}
			}
             else if (name == "discus")
            {
                if ((ex >= 280 || ex <= 80) && (ez >= 280 || ez <= 80) && (transform.position.y >= startY - 10))
                {
                    if (ex >= 280)
                    {
                        // Folds angles near 360 onto distances from 0: ex 350 and ez 10 both
                        // become 10, for a score of 20.
                        ex = Mathf.Abs(ex - 360);
                    }
                    if (ez >= 280)
                    {
                        ez = Mathf.Abs(ez - 360);
                    }
                    GlobalScript.flipAmount = ex + ez;
                }
            } 
			else if (name == "mailbox" || name == "ketchup") {
				if (ex >= -90 && ex <= 90) {
					ex = Mathf.Abs (ex); 
					GlobalScript.flipAmount = ex;
				}
				// When both windows match, this later assignment wins: ex 30 and ez 60 give 60.
				if (ez >= -90 && ez <= 90) { 
					ez = Mathf.Abs (ez); 
					GlobalScript.flipAmount = ez;
				}
			}
			else if(name == "flashlight") {
				if (ez >= 0 && ez <= 180) { 
					// Distance from the nearer of 0 and 180: ez 150 gives 30, scored 60, and ez 90
					// scores 180.
					ez = 90 - Mathf.Abs (90 - ez); 
					GlobalScript.flipAmount = ez * 2;
				} 
			}
			// Small values are zeroed so tiny wobbles leave the hand at rest.
			if (GlobalScript.flipAmount <= 2) {
				GlobalScript.flipAmount = 0;
			}
			// Linear map that sends flipAmount 0 to 130 and 180 to -135; 90 gives -2.5.
			GlobalScript.flipHandRotZ = GlobalScript.flipAmount / 180 * -(130 + 135) + 130; 
		}
		GlobalScript.turnFlipHand();
		// Only the first touch is read, and only when no flip is in progress or returning.
		if (!flipped && !(moveBackToNeutral) && Input.touchCount>0)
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
				// Faster swipes weigh more: a 0.5 s swipe gives 1.5, and a swipe of 2 s or longer
				// gives 0 and so a zero direction.
				touchLength = 2f - (Time.time - touchStart); 
				if (touchLength < 0)
				{
					touchLength = 0;
				}
				Vector2 touchEnd = myTouch.position; 
				// x keeps its sign for left or right; y is made positive, so any vertical swipe
				// pushes up and forward.
				float x = touchLength * ((touchEnd.x - touchOrigin.x) / Screen.width); 
				float y = Mathf.Abs (touchLength * ((touchEnd.y - touchOrigin.y) / Screen.height));
				if(name == "discus"){ 
					flickDir = new Vector3(x*0.8f, y*3f, y*1.1f); 

					if (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR") {
						// In AR scenes the point is offset from the object's current position;
						// otherwise it is a fixed world point, because AddForceAtPosition takes
						// world coordinates.
						flickPoint = new Vector3 (transform.position.x + 0.01f, transform.position.y + 1.3f, transform.position.z - 0.46f); 
					} else {
						flickPoint = new Vector3 (0.01f, 1.3f, -0.46f); 
					}
					
				} 
				else if (name == "flashlight") {
					flickDir = new Vector3 (x*0.8f, y*0.75f, y/3f); 
					if (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR") {
						flickPoint = new Vector3 (transform.position.x + 0f, transform.position.y + 1.0f, transform.position.z - 0.5445f); 
					} else {
						flickPoint = new Vector3 (0f, 1.0f, -0.5445f); 
					}
				} 
				else { 
					if (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR") {
						flickPoint = new Vector3 (transform.position.x + 0f, transform.position.y + 1.2f, transform.position.z - 0.45f); 
					} else {
						flickPoint = new Vector3 (0f, 1.2f, -0.45f); 
					}
					if (name == "pencil" || name == "pitcher") {
						flickDir = new Vector3 (x * 0.25f, y * 2.75f, y*1.05f); 
					} 
					else if (name == "monitor") {
						flickDir = new Vector3 (x * 0.15f, y * 2.75f, y*1.05f); 
					}
					else {
						flickDir = new Vector3 (x, y * 2.75f, y*1.05f); 
					}
				}
                // Example: touchLength 1.5 and a swipe up half the screen give y 0.75, and the
                // default direction (0, 2.06, 0.79) sums to about 2.85, above the 0.8 threshold.
                flickAmount = Mathf.Abs(flickDir.x) + Mathf.Abs(flickDir.y) + Mathf.Abs(flickDir.z); 
				// && binds tighter than ||, so this is three thresholds by name: 1.5 for
				// dumptruck, 0.025 for flashlight and 0.8 for all others.
				if (flickAmount < 0.8f && name != "dumptruck" && name != "flashlight" || flickAmount < 0.025f && name == "flashlight" || flickAmount < 1.5 && name == "dumptruck") { 
                    // A weak flick leaves the body kinematic, yet flipped is still set below, so
                    // resolution still follows after flipWaitTime.
                    GlobalScript.tooWeakFlip ();
				}
				else {
					// Physics must be on before the force is added, as forces on a kinematic body
					// have no effect.
					rb.isKinematic = false;
					if (name == "flashlight") {
						rb.AddForceAtPosition (flickDir * 1, flickPoint);
						rb.AddTorque (new Vector3 (250, 0, 0)); 
					}
					else {
						if (GlobalScript.roomSelected == "gears") {
							// Converts the direction from the parent's local space to world space
							// so the flick follows the parent's orientation.
							flickDir = transform.parent.TransformDirection (flickDir);
						}
						// These four names take the force unscaled; all other names scale it by
						// 125.
						if (name == "pencil" || name == "monitor" || name == "pitcher" || name == "card")
							rb.AddForceAtPosition (flickDir * 1, flickPoint);
						else
							rb.AddForceAtPosition (flickDir * 125, flickPoint);
					}
				}
				flipped = true;
				flipTime = Time.time;
				// flipTime starts the wait that ends the flip in the block below.
				GlobalScript.checkFlipCounter (); 
				GlobalScript.showStatusWait(); 
			}
		}
		// Precedence makes this (flipped && any end condition) || flipCanceled, so a cancel also
		// runs the reset when no flip is active.
		if (flipped && (
			(flipTime > 0 && Time.time - flipTime > GlobalScript.flipWaitTime) 
				|| (transform.position.y < startY - 10) 
				|| (flickAmount < 0.5f && Time.time - flipTime > GlobalScript.flipWaitTime))
			|| GlobalScript.flipCanceled)
		{ 
            
			flipped = false;
			firstSetOnTable = true;
			flipTime = 0;
			// Final orientation, rounded to whole degrees, for the landing pose check below.
			ex = Mathf.Round(transform.localEulerAngles.x);
			ez = Mathf.Round(transform.localEulerAngles.z);
			Debug.Log (name + " rotation = " + ex + ", " + ez + ", Y=" + transform.position.y);  
			// Each name has accepted landing poses with a 5 degree tolerance, using 355-or-5 tests
			// where an angle wraps at 0; ketchup matches both its own poses and the shared group.
			if ((name == "dumptruck" && (ex >= 85 && ex <= 95))
            || (name == "marker" && ((ex >= 355 || ex <= 5) && (ez >= 265 && ez <= 275)))
			|| (name == "discus" && ((ex >= 355 || ex <= 5) && (ez >= 355 || ez <= 5))) 
			|| (name == "flashlight" && ez >= 85 && ez <= 95)			// standing up
				|| (name == "flashlight" && ((ex >= 355 || ex <= 5) && (ez >= 265 && ez <= 275)))	// flipped
				|| (name == "mailbox" && ((ez >= 175 && ez <= 185) || (ez >= 355 || ez <= 5)) && (ex >= 355 || ex <= 5))
				|| (name == "ketchup" && (ex >= 355 || ex <= 5) && (ez >= 175 && ez <= 185))
			    || (name == "ketchup" || name == "pencil" || name == "monitor" || name == "pitcher" || name == "card") && 
				((ex >= 175 && ex <= 185) && (ez >= -5 && ez <= 5) 
				|| ((ex >= 175 && ex <= 185) && (ez >= 355 && ez <= 365)) 
				|| ((ez >= 175 && ez <= 185) && (ex >= -5 && ex <= 5)) 
				|| ((ez >= 175 && ez <= 185) && (ex >= 355 && ex <= 365)))
			)  {
				// A landing only counts if the object is at or above y 0 and the flip was not
				// canceled.
				if (transform.position.y >= 0 && !(GlobalScript.flipCanceled)) {
					Debug.Log (
						"FLIPPED!!! " + name + " rot x = " + transform.localEulerAngles);
					GlobalScript.playSuccessSound ();
                    // Rewards are keyed on GlobalScript.containerSelected, not on this object's
                    // name; each branch bumps that object's counter, calls its flipped hook and
                    // starts dropCoins with its own count.
                    if (GlobalScript.containerSelected == "discus")
                    {
                        GlobalScript.discusFlip++;
                        GlobalScript.discusFlipped();
                        StartCoroutine(GlobalScript.dropCoins(50));
                    }
                    if (GlobalScript.containerSelected == "marker")
                    {
                        GlobalScript.markerFlip++;
                        GlobalScript.markerFlipped();
                        StartCoroutine(GlobalScript.dropCoins(50));
                    }
                    if (GlobalScript.containerSelected == "dumptruck")
                    {
                        GlobalScript.dumptruckFlip++;
                        GlobalScript.dumptruckFlipped();
                        StartCoroutine(GlobalScript.dropCoins(47));
                    }
                    if (GlobalScript.containerSelected == "flashlight")
                    {
                        GlobalScript.flashlightFlip++;
                        GlobalScript.flashlightFlipped();
                        StartCoroutine(GlobalScript.dropCoins(46));
                    }
                    if (GlobalScript.containerSelected == "mailbox")
                    {
                        GlobalScript.mailboxFlip++;
                        GlobalScript.mailboxFlipped();
                        StartCoroutine(GlobalScript.dropCoins(24));
                    }
                    if (GlobalScript.containerSelected == "ketchup")
                    {
                        GlobalScript.ketchupFlip++;
                        GlobalScript.ketchupFlipped();
                        StartCoroutine(GlobalScript.dropCoins(50));
                    }
                    if (GlobalScript.containerSelected == "pencil")
                    {
                        GlobalScript.pencilFlip++;
                        GlobalScript.pencilFlipped();
                        StartCoroutine(GlobalScript.dropCoins(50));
                    }
                    if (GlobalScript.containerSelected == "monitor")
                    {
                        GlobalScript.monitorFlip++;
                        GlobalScript.monitorFlipped();
                        StartCoroutine(GlobalScript.dropCoins(50));
                    }
                    if (GlobalScript.containerSelected == "pitcher")
                    {
                        GlobalScript.pitcherFlip++;
                        GlobalScript.pitcherFlipped();
                        StartCoroutine(GlobalScript.dropCoins(50));
                    }
                    if (GlobalScript.containerSelected == "card")
                    {
                        GlobalScript.cardFlip++;
                        GlobalScript.cardFlipped();
                        StartCoroutine(GlobalScript.dropCoins(30));
                    }

					// Stair rooms advance only if the object ended higher than startY + 0.1
					// (redstairs) or above startY - 0.5 (preparade).
					if ((GlobalScript.roomSelected == "redstairs" && transform.position.y > startY + 0.1f) 
						|| (GlobalScript.roomSelected == "preparade" && transform.position.y > startY - 0.5f)) {
						if (GlobalScript.roomSelected == "redstairs") { 
							// Each redstairs step sets the room target 0.129 lower and 0.275
							// further back in z than where the room stands now.
							newRoomPos = new Vector3 (GlobalScript.room.transform.position.x, GlobalScript.room.transform.position.y - 0.129f, GlobalScript.room.transform.position.z - 0.275f);
						} else {
							Debug.Log ("GlobalScript.whichStair = " + GlobalScript.whichStair + " GlobalScript.numStairs = " + GlobalScript.numStairs); 
							// Reads stage whichStair before the increment below, so the tables
							// need numStairs rows. The rotation columns are Euler angles.
							newRoomPos = new Vector3 (GlobalScript.preparadePos [GlobalScript.whichStair, 0], GlobalScript.preparadePos [GlobalScript.whichStair, 1], GlobalScript.preparadePos [GlobalScript.whichStair, 2]);
							newRoomRot = Quaternion.Euler (GlobalScript.preparadeRot [GlobalScript.whichStair, 0], GlobalScript.preparadeRot [GlobalScript.whichStair, 1], GlobalScript.preparadeRot [GlobalScript.whichStair, 2]); 
							Debug.Log ("GlobalScript.whichStair = " + GlobalScript.whichStair + " newRoomPos = " +
							newRoomPos + " newRoomRot = " + newRoomRot); 
						}
						moveRoom = true; 
						GlobalScript.whichStair++;
						// With numStairs 5, the fifth counted step raises whichStair to 5 and
						// starts the win load.
						if (GlobalScript.whichStair >= GlobalScript.numStairs) {
							// win!
							if (loading == false) {
								loading = true;
								// Assigning transform.parent keeps the world pose, so local
								// position and scale are reset right after to centre the overlay
								// on the canvas at unit scale.
								pleaseWait = Instantiate (Resources.Load ("PleaseWait", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
								pleaseWait.transform.parent = thisCanvas.transform; 
								pleaseWait.transform.localPosition = new Vector3 (0, 0, 0);
								pleaseWait.transform.localScale = new Vector3 (1, 1, 1);
								GlobalScript.LoadScene (12); 
							}
						} else {
							GlobalScript.showMessage (GlobalScript.numStairs - GlobalScript.whichStair + " flip(s) left"); 
						}
					}
				} else {
					GlobalScript.prevFlipped = false;
				}
			}
			else
			{	
				GlobalScript.prevFlipped = false;
			}
			// Every resolution, success or not, clears the cancel, starts the return to neutral
			// and freezes the body so only Update's easing moves it.
			GlobalScript.showStatusFlipit ();
			GlobalScript.flipCanceled = false;
			moveBackToNeutral = true;
			rb.velocity = Vector3.zero;
			rb.angularVelocity = Vector3.zero;
			rb.isKinematic = true;
			firstShake = true;
		}
	}

	void OnCollisionExit(Collision other)
	{
	}

	void OnCollisionEnter(Collision other) {
		if (firstRan == true) {
			string objTag;
			// Only the first contact point is used for sparks.
			ContactPoint contact = other.contacts [0];
			Vector3 pos = contact.point;
			// In AR scenes, or against a body without a Rigidbody, the hit is treated as the table
			// and sparks spawn at the object itself.
			if (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR" || other.rigidbody == null) {
				objTag = "Table";
				pos = transform.position; 
			} else {
				objTag = other.rigidbody.tag;
			}
			GlobalScript.soundDelta = Time.time - GlobalScript.soundTime; 
			// Sum of absolute velocity components; hits below 0.75, or with the same value as the
			// previous collision, make no effect.
			objVel = Mathf.Abs (rb.velocity.x) + Mathf.Abs (rb.velocity.y) + Mathf.Abs (rb.velocity.z);
			if (objVel >= 0.75 && objVelPrev != objVel) {
				// Effects play only between a touch's Began phase and the flip's resolution.
				if (objTag == "Table" && !firstSetOnTable || (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR") && !firstSetOnTable) {
					// The first hard hit more than 0.2 s after flipTime shakes the camera; later
					// hits only spark and bounce when soundDelta exceeds 0.3 s.
					if (firstShake && Time.time - flipTime > 0.2f) {
						StartCoroutine (GlobalScript.Shake (GlobalScript.shakeTime, GlobalScript.shakeMag));
						GameObject sparks = Instantiate (Resources.Load ("Sparks", typeof(GameObject)), pos, Quaternion.identity) as GameObject;
						Destroy (sparks, 1f); 
						firstShake = false;
						GlobalScript.playBounce (); 
					} else if (GlobalScript.soundDelta > .3f) {
						GameObject sparks = Instantiate (Resources.Load ("Sparks", typeof(GameObject)), pos, Quaternion.identity) as GameObject;
						Destroy (sparks, 1f); 
						GlobalScript.playBounce (); 
					}
				}
			}
			objVelPrev = objVel;
		}
	}
}
