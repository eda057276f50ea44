/*
 * Runs the same flick-and-score cycle for the stump container as the stool's script does, but the
 * upright pose is judged on two axes. Start keeps the object only when "stump" is selected and
 * stores its starting transform. Update eases the stump home after each attempt, drives the
 * flip-hand angle from the x and z tilt while the body is non-kinematic, turns a finished swipe
 * into a force, and scores the landing once a timeout, fall or cancel ends the flight.
 * OnCollisionEnter adds sparks, shake and bounce sounds during a flick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StumpScript : MonoBehaviour
{
	private Vector3 StartPos;
	private Vector3 StartLPos;
	private Quaternion StartLRot;
	private Vector3 StartLocalScale;
	private Vector3 flickDir;
	private Vector3 flickPoint;
	private Rigidbody rb;
	private float flipTime;
	private float objVel;
	private float objVelPrev;
	private float dx;
	private float dy;
	private float dz;
	private float sd;
	private float startY;
	private bool flipped;
	private bool moveBackToNeutral;
	float touchLength;
	float touchStart;
	float ex;
	float ez;
	float ey;
	float flickAmount;
	bool firstSetOnTable	= true;
	bool firstShake     	= true;
	Vector2 touchOrigin	= -Vector2.one;
	bool firstRan = false;

	void Start ()
	{
		if (GlobalScript.containerSelected == "stump") {
			startY = transform.position.y;
			rb = GetComponent<Rigidbody> ();
			firstShake = true;
			firstSetOnTable = true;
			flipTime = 0;
			flipped = false;
			StartPos = transform.position;
			StartLPos = transform.localPosition;
			StartLRot = transform.localRotation;
			StartLocalScale = transform.localScale;
			firstRan = true;
		} else {
			// If another container is selected, the stump is destroyed and never takes part.
			Destroy (gameObject);
		}
	}

	void Update ()
	{		

		if (moveBackToNeutral) {
			if (GlobalScript.roomSelected == "gears") {
				gameObject.transform.SetParent(GlobalScript.table.transform);				
			}
			gameObject.transform.localScale = StartLocalScale;		
			transform.localPosition = Vector3.Lerp (transform.localPosition, StartLPos, 8 * Time.deltaTime);
			transform.localRotation = Quaternion.Lerp (transform.localRotation, StartLRot, 8 * Time.deltaTime);
			dx = Mathf.Abs (transform.localPosition.x - StartLPos.x);
			dy = Mathf.Abs (transform.localPosition.y - StartLPos.y);
			dz = Mathf.Abs (transform.localPosition.z - StartLPos.z);
			sd = dx + dy + dz;
			// The stump counts as home when it is back at its exact world start or within a summed
			// 0.01 of its local start, and only then is the attempt counted through
			// incrementGenericFlips.
			if (StartPos == transform.position || sd < 0.01f) {
				GlobalScript.incrementGenericFlips ();
				transform.localPosition = StartLPos;
				transform.localRotation = StartLRot;
				moveBackToNeutral = false;
			}
		}

		if (GlobalScript.containerSelected == "stump") {		
			GlobalScript.flipHandRotZ = 130;
			if (!rb.isKinematic) {
				// 180 is the value used when neither angle is in range, and it leaves the hand at
				// its resting 130.
				GlobalScript.flipAmount = 180;
				ex = Mathf.Round (transform.localEulerAngles.x);
				ez = Mathf.Round (transform.localEulerAngles.z);
				if (ex >= -17
				    && ex <= 163
				    && transform.position.y >= startY - 10) {
					
					// The target is about 73 degrees about x and 138 about z; each range spans 90
					// degrees on either side of its target.
					GlobalScript.flipAmount = Mathf.Abs(ex - 73);
				}
				if (ez >= 48
				    && ez <= 228
				    && transform.position.y >= 0) {
					GlobalScript.flipAmount = Mathf.Abs(ez - 138);
				}
				if (ex >= -17
				    && ex <= 163
				    && ez >= 48
				    && ez <= 228
				    && transform.position.y >= startY - 10) {
					// When both axes are in range their errors add up; for example, ex 83 and ez
					// 138 give 10, and the hand angle becomes (170 / 180) × -265 + 130 ≈ -120.3.
					GlobalScript.flipAmount = Mathf.Abs(ex - 73) + Mathf.Abs(ez - 138);
				}
				if (GlobalScript.flipAmount <= 2) {
					GlobalScript.flipAmount = 0;
				}
				// Maps flipAmount 180 to a hand angle of 130 and 0 to -135.
				GlobalScript.flipHandRotZ = (180 - GlobalScript.flipAmount) / 180 * -265 + 130;

			}
			
			GlobalScript.turnFlipHand ();

			if (!flipped
			    & !moveBackToNeutral
			    && Input.touchCount > 0) {           
				Touch myTouch = Input.touches [0];				

				if (myTouch.phase == TouchPhase.Began) {
					firstSetOnTable = false;
					touchOrigin = myTouch.position;
					touchStart = Time.time;
				} else if (myTouch.phase == TouchPhase.Ended && touchOrigin.x >= 0) {
					// The hold time sets the strength: a 0.5 s touch scales the swipe by 1.5, and
					// a hold of 2 s or more gives zero.
					touchLength = 2 - (Time.time - touchStart);
					if (touchLength < 0) {
						touchLength = 0;
					}
					Vector2 touchEnd = myTouch.position;
					float swipex = touchLength * ((touchEnd.x - touchOrigin.x) / Screen.width);
					float swipey = Mathf.Abs (touchLength * ((touchEnd.y - touchOrigin.y) / Screen.height));

					// Example: a 0.5 s hold with a swipe half the width right and the full height
					// up gives flickDir (0.75, 1.5, 0.75), flickAmount 3.0, and a force of (135,
					// 270, 135) after scaling by 180.
					flickDir = new Vector3 (
                        swipex,
                        swipey,
                        swipey * .5f
                    );

					if (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR") {
						flickPoint = new Vector3 (
							transform.position.x + 0,
							transform.position.y + 1.2f,
							transform.position.z - 0.45f
						);
					} else {
						flickPoint = new Vector3 (0, 1.2f, -0.45f);
					}

					flickAmount = Mathf.Abs(flickDir.x)+ Mathf.Abs(flickDir.y) + Mathf.Abs(flickDir.z);
					// A flick below 0.5 gets no force, and the half-wait check further down then
					// ends it sooner than the full flipWaitTime.
					if (flickAmount < 0.5f) {
						GlobalScript.tooWeakFlip();
					} else {
						rb.isKinematic = false;
						if (GlobalScript.roomSelected == "gears") {
							// In the gears room the direction is converted from the parent's local
							// axes into world space before the force is applied.
							flickDir = gameObject.transform.parent.TransformDirection(flickDir);
						}
						
						rb.AddForceAtPosition (flickDir * 180, flickPoint); 
					}

					flipped = true;
					flipTime = Time.time;
					GlobalScript.checkFlipCounter ();
					GlobalScript.showStatusWait ();
				}
			}

			// A flight ends on timeout, on a drop of more than 10 units below the start height, or
			// early for a flick with no force. flipCanceled ends the cycle even without a flight,
			// because && binds tighter than ||.
			if (flipped 
				&& (
					(flipTime > 0 && Time.time - flipTime > GlobalScript.flipWaitTime) 
					|| transform.position.y < startY - 10
					|| (flickAmount > 0 && flickAmount < 0.5f && Time.time - flipTime > GlobalScript.flipWaitTime * 0.5f)
				) 
				|| GlobalScript.flipCanceled) {
				flipped = false;
				firstSetOnTable = true;
				flipTime = 0;
				ex = Mathf.Round (transform.localEulerAngles.x);			
				ey = Mathf.Round (transform.localEulerAngles.y);			
				ez = Mathf.Round (transform.localEulerAngles.z);			
				Debug.Log("stool rot = " + ex + ", " + ey + ", " + ez);

				// Success needs z between 134 and 143, x between 70 and 76, a height no more than
				// 10 units below the start, and no cancel.
				if (ez >= 134
				    && ez <= 143
				    && ex >= 70
				    && ex <= 76
				    && transform.position.y >= startY - 10
					&& !GlobalScript.flipCanceled) {
					GlobalScript.playSuccessSound ();
					GlobalScript.stumpFlip++;
					StartCoroutine(GlobalScript.dropCoins (4));
					GlobalScript.stumpFlipped ();				
				} else {
					GlobalScript.prevFlipped = false;
				}
				GlobalScript.flipCanceled = false;
				moveBackToNeutral = true;
				// Motion is cleared before the body becomes kinematic again, so the glide home
				// starts from rest.
				rb.velocity = Vector3.zero;				
				rb.angularVelocity = Vector3.zero;				
				rb.isKinematic = true;
				
				GlobalScript.showStatusFlipit ();						
				firstShake = true;
			}
		}
	}

	private void OnCollisionEnter (Collision other)
	{
		if (firstRan) {
			string objTag;
			ContactPoint contact = other.contacts [0];
			Vector3 pos = contact.point;
			// In the AR scenes, or against a collider without a rigidbody, the hit counts as a
			// table contact positioned at the stump itself.
			if (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR" || other.rigidbody == null) {
				objTag = "Table";		
				pos = transform.position;
			} else {
				objTag = other.rigidbody.tag;
			}
			GlobalScript.soundDelta = Time.time - GlobalScript.soundTime;
			objVel = Mathf.Abs (rb.velocity.x) + Mathf.Abs (rb.velocity.y) + Mathf.Abs (rb.velocity.z);
			// A collision is only considered when the summed speed is at least 0.75 and differs
			// from the previous collision's speed.
			if (GlobalScript.containerSelected == "stump" && objVel >= 0.75 && objVelPrev != objVel) {				
				if ((objTag == "Table" && !firstSetOnTable) || ((SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR" ) && !firstSetOnTable)) {					
					if (firstShake && Time.time - flipTime > 0.2f) {//if its a table and game object is already on the table
						StartCoroutine (GlobalScript.Shake (GlobalScript.shakeTime, GlobalScript.shakeMag));					
						firstShake = false;
						Destroy (Instantiate (Resources.Load ("Sparks", typeof(GameObject)), pos, Quaternion.identity), 1);	
						GlobalScript.playBounce ();
					} else if (GlobalScript.soundDelta > 0.5f) {
						Destroy (Instantiate (Resources.Load ("Sparks", typeof(GameObject)), pos, Quaternion.identity), 1);	
						GlobalScript.playBounce ();					
					}
				}	
			}
			objVelPrev = objVel;
		}
	}
}
