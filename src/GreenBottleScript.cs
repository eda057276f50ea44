/*
 * Runs one flick of the green bottle, when it is the selected container: touch release becomes a
 * force, a timed check judges whether the bottle came to rest upside down, and the bottle glides
 * back to its rest pose. Update handles the return glide, flip meter, touch and end check in that
 * order each frame, while OnCollisionEnter adds impact effects during a flick. It shares
 * GlobalScript state with the other container scripts. Compared with the cylinder, it has a higher
 * weak-flick threshold, a weaker multiplier, a deeper z share, wider success tolerances, and
 * rotates the flick into the parent's space in the gears room.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class GreenBottleScript : MonoBehaviour
{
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
	/// (-1,-1) marks that no touch start has been seen, which blocks a release without a start.
	/// </summary>
	private Vector2 touchOrigin = -Vector2.one;
	bool firstRan = false;

	void Start ()
	{
		// Any other selected container removes this bottle.
		if (GlobalScript.containerSelected == "greenbottle") {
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
			GameObject.Destroy (gameObject);
		}
	}

	void Update ()
	{

		if (moveBackToNeutral) { 
			if (GlobalScript.roomSelected == "gears") {
				// In the gears room the bottle is re-parented to the table before gliding, so the
				// local rest pose refers to the table.
				gameObject.transform.SetParent (GlobalScript.table.transform);
			}
			gameObject.transform.localScale = StartLocalScale; 
			// The glide closes a share of the gap each frame, controlled by 8 * deltaTime, and the
			// threshold below finishes it.
			transform.localPosition = Vector3.Lerp (transform.localPosition, StartLPos, 8f * Time.deltaTime);
			transform.localRotation = Quaternion.Lerp (transform.localRotation, StartLRot, 8f * Time.deltaTime);

			dx = Mathf.Abs (transform.localPosition.x - StartLPos.x);
			dy = Mathf.Abs (transform.localPosition.y - StartLPos.y);
			dz = Mathf.Abs (transform.localPosition.z - StartLPos.z);
			sd = dx + dy + dz;

			// A summed offset below 0.01 snaps the pose, counts a generic flip and ends the glide.
			if (StartPos == transform.position || (sd<0.01f)) {
				GlobalScript.incrementGenericFlips ();
				transform.localPosition = StartLPos;
				transform.localRotation = StartLRot;
				moveBackToNeutral = false;
			}
		}

		if (GlobalScript.containerSelected == "greenbottle") {
			GlobalScript.flipHandRotZ = 130f;
			if (!rb.isKinematic) {

				GlobalScript.flipAmount = 180f;
				// The meter adds the deviation of both axes from the flipped pose; e.g. ex = 185
				// and ez = 3 give 5 + 3 = 8. With no match it stays at 180.
				ez = Mathf.Round (transform.localEulerAngles.z);
				ex = Mathf.Round (transform.localEulerAngles.x);


				if ((ez >= 90f && ez <= 270f) && (ex >= 270f && ex <= 450f) && transform.position.y >= startY - 10f) {
					GlobalScript.flipAmount = Mathf.Abs (ez - 180f) + Mathf.Abs (ex - 360f);
				}
				if ((ez >= 90f && ez <= 270f) && (ex >= -90f && ex <= 90f) && transform.position.y >= startY - 10f) {
					GlobalScript.flipAmount = Mathf.Abs (ez - 180f) + Mathf.Abs (ex);
				}

				if ((ex >= 90f && ex <= 270f) && (ez >= 270f && ez <= 450f) && transform.position.y >= startY - 10f) {
					GlobalScript.flipAmount = Mathf.Abs (ex - 180f) + Mathf.Abs (ez - 360f);
				}
				if ((ex >= 90f && ex <= 270f) && (ez >= -90f && ez <= 90f) && transform.position.y >= startY - 10f) {
					GlobalScript.flipAmount = Mathf.Abs (ex - 180f) + Mathf.Abs (ez);
				}

				if (GlobalScript.flipAmount <= 2f) {
					GlobalScript.flipAmount = 0f;
				}
				// Maps 180 to 130 and 0 to -135; e.g. a flipAmount of 2 or less is zeroed first
				// and so reads -135.
				GlobalScript.flipHandRotZ = (180f - GlobalScript.flipAmount) / 180f * -265f + 130f;
			}
			GlobalScript.turnFlipHand ();

			if (!flipped & !moveBackToNeutral && Input.touchCount > 0) {
				Touch touchLocal = Input.touches [0];
				if (touchLocal.phase == TouchPhase.Began) {
					firstSetOnTable = false;
					touchOrigin = touchLocal.position;
					touchStart = Time.time;
				}
				if (touchLocal.phase == TouchPhase.Ended && touchOrigin.x >= 0) {
					// Weight of 2 minus seconds held, floored at 0. Example: held 1 s, moved up
					// the full screen height and right a quarter of the width, giving x = 0.25, y
					// = 1, flickDir = (0.25, 1, 0.333), flickAmount of about 1.58, which passes
					// 0.7.
					touchLength = 2f - (Time.time - touchStart);
					if (touchLength < 0f) {
						touchLength = 0f;
					}
					Vector2 touchEnd = touchLocal.position;
					float x = touchLength * (touchEnd.x - touchOrigin.x) / Screen.width;
					float y = Mathf.Abs (touchLength * (touchEnd.y - touchOrigin.y) / Screen.height);
					// Sideways motion is not damped here, and depth is a third of the height.
					flickDir = new Vector3 (x, y, y / 3);
					if (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR") {
						flickPoint = new Vector3 (transform.position.x + 0f, transform.position.y + 1.008f, transform.position.z - 0.53f); 
					} else {
						 flickPoint = new Vector3 (0f, 1.008f, -0.53f); 
					}
					flickAmount = Mathf.Abs (flickDir.x) + Mathf.Abs (flickDir.y) + Mathf.Abs (flickDir.z);
				
					// Flicks below 0.7 apply no force; the early end below uses 0.5, so flicks
					// from 0.5 up to 0.7 wait the full time.
					if (flickAmount < 0.7f) {
						GlobalScript.tooWeakFlip ();
					} else {
						rb.isKinematic = false;
						if (GlobalScript.roomSelected == "gears") {
							// In the gears room the direction is rotated from the parent's local
							// axes into world space, so the swipe is relative to the moving table.
							flickDir = transform.parent.TransformDirection (flickDir);
						}
						// The force is 100 times the direction; e.g. the example above becomes
						// (25, 100, 33.3).
						rb.AddForceAtPosition (flickDir * 100f, flickPoint);
					}
				
					flipped = true;
					flipTime = Time.time;

					GlobalScript.checkFlipCounter ();
				
					GlobalScript.showStatusWait ();
				}
			}

		
			// Ends on timeout, a fall of more than 10, or a sub-0.5 flick after half the wait;
			// flipCanceled alone also ends it, because && binds tighter than ||.
			if (flipped && ((flipTime > 0f && (Time.time - flipTime > GlobalScript.flipWaitTime)) || transform.position.y < startY - 10 || (flickAmount > 0f && flickAmount < 0.5f && (Time.time - flipTime > GlobalScript.flipWaitTime * 0.5))) || GlobalScript.flipCanceled) {
				flipped = false;
				firstSetOnTable = true;

				flipTime = 0f;

				ez = Mathf.Round (transform.localEulerAngles.z);
				ex = Mathf.Round (transform.localEulerAngles.x);
				// Success needs one of x and z within 4 degrees of 180, the other within 2 of 0 or
				// 360, and no fall.
				if ((ez >= 176f && ez <= 184f) && ((ex >= -2f && ex <= 2f) || (ex >= 358f && ex <= 362f)) && transform.position.y >= startY - 10f || (ex >= 176f && ex <= 184f) && ((ez >= -2f && ez <= 2f) || (ez >= 358f && ez <= 362f)) && transform.position.y >= startY - 10f) {
					if (!GlobalScript.flipCanceled) {
						GlobalScript.playSuccessSound ();
				

						GlobalScript.greenbottleFlip++;

						StartCoroutine (GlobalScript.dropCoins (50));

						GlobalScript.greenbottleFlipped ();
					} else {
						GlobalScript.prevFlipped = false;
					}
				} else {
					GlobalScript.prevFlipped = false;
				}

				// Clearing the cancel flag and freezing motion prepares the glide, and firstShake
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
			// The first contact point is used as the spark position.
			ContactPoint contact = other.contacts [0];
			Vector3 pos = contact.point;

		
		
			// AR scenes and hits without a rigidbody are treated as the table, with sparks at the
			// bottle.
			if (SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR" || other.rigidbody == null) {
				tagName = "Table";
				pos = transform.position;
			} else {
				tagName = other.rigidbody.tag;
			}

			GlobalScript.soundDelta = Time.time - GlobalScript.soundTime;
			// Summed speed; an impact at 0.75 or more that differs from the previous one triggers
			// effects.
			objVel = Mathf.Abs (rb.velocity.x) + Mathf.Abs (rb.velocity.y) + Mathf.Abs (rb.velocity.z);
		
			if (GlobalScript.containerSelected == "greenbottle" && (objVel >= 0.75 && objVelPrev != objVel)) {
			
				if ((tagName == "Table" && !firstSetOnTable) || ((SceneManager.GetActiveScene ().name == "cupwarsARKit" || SceneManager.GetActiveScene ().name == "cupwarsAR") && !firstSetOnTable)) {
				
					// The first qualifying hit at least 0.2 s after flipTime shakes the camera;
					// after that only sparks and sound, throttled by soundDelta > 0.5.
					if (firstShake && (Time.time - flipTime) > 0.2f) {
					
						StartCoroutine (GlobalScript.Shake (GlobalScript.shakeTime, GlobalScript.shakeMag));
						firstShake = false;
						GameObject.Destroy (GameObject.Instantiate (Resources.Load ("Sparks", typeof(GameObject)), pos, Quaternion.identity), 1f);

						GlobalScript.playBounce ();
					
					} else if (GlobalScript.soundDelta > 0.5f) {
						GameObject.Destroy (GameObject.Instantiate (Resources.Load ("Sparks", typeof(GameObject)), pos, Quaternion.identity), 1f);

						GlobalScript.playBounce ();
					}
				}
			}

			// Stored for comparison on the next collision.
			objVelPrev = objVel;
		}
	}
}
