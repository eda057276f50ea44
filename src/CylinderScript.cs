/*
 * Runs one flick of a cylinder, when the cylinder is the selected container. Releasing a touch
 * turns swipe length and hold time into a force, physics moves the cylinder, and a timed check
 * then judges whether it came to rest upside down before it glides back to its stored rest pose.
 * Each frame, Update runs these steps in order: the return glide, the live flip meter written to
 * GlobalScript.flipAmount and flipHandRotZ, touch handling, and the end-of-flip check. The fields
 * flipped, moveBackToNeutral and firstSetOnTable carry state between frames. OnCollisionEnter adds
 * shake, sparks and bounce sounds during a flick, and GlobalScript.flipCanceled, set elsewhere,
 * ends a flip early.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class CylinderScript : MonoBehaviour
{
	/// <summary>
	/// StartPos is the world position and the next three are the local rest pose, all captured in
	/// Start; the return glide aims at them and snaps to them.
	/// </summary>
	private Vector3 StartPos;
	private Vector3 StartLPos;
	private Quaternion StartLRot;
	private Vector3 StartLocalScale;
	private Vector3 flickDir;
	private Vector3 flickPoint;

	Rigidbody rb;
	float flipTime, objVel, objVelPrev, dx, dy, dz, sd, startY;
	private bool flipped = false;
	bool moveBackToNeutral = false, firstSetOnTable = true, firstShake = true;
	float touchLength, touchStart;
	float ez, ex, flickAmount;
	/// <summary>
	/// (-1,-1) means no touch has begun; the release branch requires x &gt;= 0, so a release with
	/// no recorded start is ignored.
	/// </summary>
	private Vector2 touchOrigin = -Vector2.one;
	/// <summary>
	/// Set only once Start accepts this object; until then OnCollisionEnter does nothing.
	/// </summary>
	bool firstRan = false;

	void Start ()
	{
		// Only the selected container keeps its object; every other container script destroys its
		// own object here.
		if (GlobalScript.containerSelected == "Cylinder") {
			startY = transform.position.y;
			rb = GetComponent<Rigidbody> ();	
			firstSetOnTable = true;
			flipTime = 0f;
			flipped = false;
			StartPos = transform.position;
			StartLPos = transform.localPosition;
			StartLRot = transform.localRotation;
			StartLocalScale = transform.localScale;
			firstRan = true;
		} else {
			GameObject.Destroy (gameObject);
		}
	}

	void Update ()
	{

		if (moveBackToNeutral) { 
			if (GlobalScript.roomSelected == "gears") {
				gameObject.transform.SetParent (GlobalScript.table.transform);
			}
			gameObject.transform.localScale = StartLocalScale; 
			// A Lerp factor of 8 * deltaTime closes a fixed share of the gap each frame, so the
			// object never exactly arrives; the threshold below ends the glide.
			transform.localPosition = Vector3.Lerp (transform.localPosition, StartLPos, 8f * Time.deltaTime);
			transform.localRotation = Quaternion.Lerp (transform.localRotation, StartLRot, 8f * Time.deltaTime);

			dx = Mathf.Abs (transform.localPosition.x - StartLPos.x);
			dy = Mathf.Abs (transform.localPosition.y - StartLPos.y);
			dz = Mathf.Abs (transform.localPosition.z - StartLPos.z);
			// sd is the summed per-axis distance; e.g. an offset of (0.004, 0.003, 0.002) gives
			// 0.009 < 0.01, so the pose snaps and one generic flip is counted.
			sd = dx + dy + dz;

			if (StartPos == transform.position || (sd<0.01f)) {
				GlobalScript.incrementGenericFlips ();
				transform.localPosition = StartLPos;
				transform.localRotation = StartLRot;
				moveBackToNeutral = false;
			}
		}

		if (GlobalScript.containerSelected == "Cylinder") {
			// 130 is the meter value whenever physics is off.
			GlobalScript.flipHandRotZ = 130f;
			if (!rb.isKinematic) {

				GlobalScript.flipAmount = 180f;
				// The four branches use whichever axis is near 180 and add both axes' deviation
				// from the flipped pose; e.g. ez = 170 and ex = 5 give 10 + 5 = 15. If no branch
				// matches, the value stays 180.
				ez = Mathf.Round (transform.localEulerAngles.z);
				ex = Mathf.Round (transform.localEulerAngles.x);


				if ((ez >= 90f && ez <= 270f) && (ex >= 270f && ex <= 450f) && transform.position.y >= startY - 10f) {
					GlobalScript.flipAmount = Mathf.Abs (ez - 180f) + Mathf.Abs (ex - 360f);
				}
				if ((ez >= 90f && ez <= 270f) && (ex >= -90f && ex <= 90f) && transform.position.y >= startY - 10f) {
					GlobalScript.flipAmount = Mathf.Abs (ez - 180f) + Mathf.Abs (ex );
				}

				if ((ex >= 90f && ex <= 270f) && (ez >= 270f && ez <= 450f) && transform.position.y >= startY - 10f) {
					GlobalScript.flipAmount = Mathf.Abs (ex - 180f) + Mathf.Abs (ez - 360f);
				}
				if ((ex >= 90f && ex <= 270f) && (ez >= -90f && ez <= 90f) && transform.position.y >= startY - 10f) {
					GlobalScript.flipAmount = Mathf.Abs (ex - 180f) + Mathf.Abs (ez );
				}

				// Within 2 degrees counts as a perfect 0.
				if (GlobalScript.flipAmount <= 2f) {
					GlobalScript.flipAmount = 0f;
				}
				// Linear map: flipAmount 180 gives 130, 90 gives -2.5 and 0 gives -135.
				GlobalScript.flipHandRotZ = (180f - GlobalScript.flipAmount) / 180f * -265f + 130f;
			}
		
			GlobalScript.turnFlipHand ();

			// Only the first touch counts, and none while a flip or return is running.
			if (!flipped & !moveBackToNeutral && Input.touchCount > 0) {
				Touch touchLocal = Input.touches [0];
				if (touchLocal.phase == TouchPhase.Began) {
					firstSetOnTable = false;
					touchOrigin = touchLocal.position;
					touchStart = Time.time;
				}
				if (touchLocal.phase == TouchPhase.Ended && touchOrigin.x >= 0) {
					// Quicker swipes hit harder, with a weight of 2 minus seconds held, floored at
					// 0. Example: held 0.5 s and moved straight up half the screen height, y =
					// 0.75, flickDir = (0, 0.75, 0.375), flickAmount = 1.125, and the force is (0,
					// 112.5, 56.25).
					touchLength = 2f - (Time.time - touchStart);
					if (touchLength < 0f) {
						touchLength = 0f;
					}
					Vector2 touchEnd = touchLocal.position;
					float x = touchLength * (touchEnd.x - touchOrigin.x) / Screen.width;
					// The absolute value keeps the push upward; sideways motion is damped by 0.25.
					float y = Mathf.Abs (touchLength * (touchEnd.y - touchOrigin.y) / Screen.height);
					flickDir = new Vector3 (x * 0.25f, y, y / 2);
					flickAmount = Mathf.Abs (flickDir.x) + Mathf.Abs (flickDir.y) + Mathf.Abs (flickDir.z);
				
					// A weak flick applies no force but still marks the cylinder flipped, so the
					// check below ends it after half the wait.
					if (flickAmount < 0.5f) {
						GlobalScript.tooWeakFlip ();
					} else {
						// AR scenes push at a point offset from the cylinder's current position;
						// other scenes use a fixed world point.
						if (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR") {
							flickPoint = new Vector3 (transform.position.x + 0f, transform.position.y + 1.008f, transform.position.z - 0.53f); 
						} else {
							flickPoint = new Vector3 (0f, 1.008f, -0.53f); 
						}
						// Turning physics on here also switches on the flip meter above.
						rb.isKinematic = false;
						rb.AddForceAtPosition (flickDir * 150f, flickPoint);
					}
				
					flipped = true;
					flipTime = Time.time;

					GlobalScript.checkFlipCounter ();
				
					GlobalScript.showStatusWait ();
				}
			}

		
			// Ends on wait timeout, a fall of more than 10 below the start height, or a weak flick
			// after half the wait; because && binds tighter than ||, flipCanceled ends it even
			// when nothing is flipped.
			if (flipped && ((flipTime > 0f && (Time.time - flipTime > GlobalScript.flipWaitTime)) || transform.position.y < startY - 10 || (flickAmount > 0f && flickAmount < 0.5f && (Time.time - flipTime > GlobalScript.flipWaitTime * 0.5))) || GlobalScript.flipCanceled) {
				flipped = false;
				firstSetOnTable = true;

				flipTime = 0f;

				ez = Mathf.Round (transform.localEulerAngles.z);
				ex = Mathf.Round (transform.localEulerAngles.x);
				UnityEngine.Debug.Log ("battery rot x = " + ex );
				UnityEngine.Debug.Log ("battery rot z = " + ez);
				// Success needs one of x and z within 2 degrees of 180, the other within 1 of 0 or
				// 360, and no fall; a cancel forfeits the reward.
				if ((ez >= 178f && ez <= 182f) &&  ((ex >= -1f && ex <= 1f) || (ex >= 359f && ex <= 361f)) && transform.position.y >= startY - 10f || (ex >= 178f && ex <= 182f)  && ((ez >= -1f && ez <= 1f) || (ez >= 359f && ez <= 361f)) && transform.position.y >= startY - 10f) {
					if (!GlobalScript.flipCanceled) {
						GlobalScript.playSuccessSound ();
				

						GlobalScript.cylinderFlip++;

					

						StartCoroutine (GlobalScript.dropCoins (50));
						GlobalScript.cylinderFlipped ();
					
					} else {
						GlobalScript.prevFlipped = false;
					}

				} else {
					GlobalScript.prevFlipped = false;
				}

				// Freezing physics with zero velocity lets the return glide start from rest and
				// re-arms the first-impact shake.
				GlobalScript.flipCanceled = false;
				moveBackToNeutral = true;
				rb.velocity = Vector3.zero;
				rb.angularVelocity = Vector3.zero;
				rb.isKinematic = true;
				GlobalScript.showStatusFlipit ();
				firstShake = true;
			}
		}
	}

	void OnCollisionEnter (Collision other)
	{
		if (firstRan) {
			string tagName;
			// Uses the first contact point, so the collision must report at least one.
			ContactPoint contact = other.contacts [0];
			Vector3 pos = contact.point;

			// AR scenes and hits without a rigidbody count as the table, with sparks placed at the
			// cylinder itself.
			if (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR" || other.rigidbody == null) {
				tagName = "Table";
				pos = transform.position;
			} else {
				tagName = other.rigidbody.tag;
			}

			GlobalScript.soundDelta = Time.time - GlobalScript.soundTime;
			// objVel is the summed speed; requiring it to differ from the last collision's value
			// skips a repeat report at the same speed.
			objVel = Mathf.Abs (rb.velocity.x) + Mathf.Abs (rb.velocity.y) + Mathf.Abs (rb.velocity.z);

			if (GlobalScript.containerSelected == "Cylinder"  && objVel >= 0.75 && objVelPrev != objVel) {
				// firstSetOnTable is false only from touch start until the flip ends, so effects
				// appear only during a flick.
				if ((tagName == "Table" && !firstSetOnTable) || ((SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR") && !firstSetOnTable)) {
					// The first hard hit at least 0.2 s after flipTime shakes the camera; later
					// hits give sparks and sound only when soundDelta exceeds 0.5.
					if (firstShake && (Time.time - flipTime) > 0.2f) {
						StartCoroutine (GlobalScript.Shake (GlobalScript.shakeTime, GlobalScript.shakeMag));
						// The spawned sparks are destroyed after 1 second.
						GameObject.Destroy (GameObject.Instantiate (Resources.Load ("Sparks", typeof(GameObject)), pos, Quaternion.identity), 1f);
						firstShake = false;
						GlobalScript.playBounce ();
					} else if (GlobalScript.soundDelta > 0.5f) {
						GameObject.Destroy (GameObject.Instantiate (Resources.Load ("Sparks", typeof(GameObject)), pos, Quaternion.identity), 1f);
						GlobalScript.playBounce ();
					}
				}
			}

			objVelPrev = objVel;
		}
	}
}
