/*
 * Runs repeated throws of a die on a bonus board. The die spins in place until a touch swipe
 * flicks it, and the camera follows it in flight. Once it settles, the pulse colour it showed
 * decides a win or a loss. The payout is boardBonus times rolledValue squared, both statics set by
 * trigger scripts, and it reaches the player through GlobalScript. Three seconds after the result
 * the die and camera ease back to their start poses and the cycle begins again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class die : MonoBehaviour
{
	Vector3 StartPos;
	Quaternion StartRot;
	Vector3 cameraPos;
	Vector3 cameraRot;
	Quaternion cameraQRot;
	Vector3 flickDir;
	Vector3 flickPoint;
	//rewards
	public GameObject Reward;
	public GameObject RewardAmount;
	public GameObject RewardRed;
	public GameObject RewardGrey;
	bool stopped = false;
	bool playedEndSound = false; 
	Rigidbody rb;
	bool firstSetOnTable = true;
	bool firstShake = true;
	bool pulsing = true;
	Color baseColor;
	GameObject camera;
	GameObject GetCoins;
	GameObject BackToMenu;
	GameObject UnlockAvail;
	/// <summary>
	/// Starts at (-1,-1) so a touch that ends without a recorded Began is ignored; real screen
	/// positions have x of at least 0.
	/// </summary>
	Vector2 touchOrigin = -Vector2.one;
	/// <summary>
	/// Zero means the die has not yet begun a rest.
	/// </summary>
	float restTime;
	/// <summary>
	/// Written by face triggers from the face object's name, and squared in the payout.
	/// </summary>
	public static int rolledValue = 0;
	public static int finalReward = 0;
	float pulseTime;
	/// <summary>
	/// Time of the throw, then of the rest; it is zero after a reset, which keeps the camera from
	/// following.
	/// </summary>
	float flipTime;
	float objVel;
	float objVelPrev;
	float dx, dy, dz, sd;
	float startY;
	/// <summary>
	/// The camera trails the flying die by a quarter of the starting camera-to-die z distance.
	/// </summary>
	float zDiff;
	bool flipped;
	bool moveBackToNeutral;
	float touchLength;
	float touchStart;
	float ez;
	float ex;
	float flickAmount;
	/// <summary>
	/// Payout multiplier written by boardBonuses triggers as the die passes over a zone; it stays
	/// 0.5 until one fires.
	/// </summary>
	public static float boardBonus = .5f;
	bool firstRan = false;
	/// <summary>
	/// The colour the pulse is heading to; if it is true when the die stops, the throw counts as a
	/// loss.
	/// </summary>
	bool toRed;
	bool firstBounce;
	void Start () 
	{
		rb = gameObject.GetComponent<Rigidbody>();
		// On the dice board the die is the thrown object.
		GlobalScript.containerSelectedGO = gameObject;
		spinIt();
		pulseTime = Time.time;
		baseColor = GetComponent<Renderer>().material.color;

		camera = GameObject.Find("Main Camera");
		Reward = GameObject.Find("Reward");
		RewardRed = GameObject.Find("RewardRed");
		RewardGrey = GameObject.Find("RewardGrey");
		RewardAmount = GameObject.Find("RewardAmount");
		GetCoins = GameObject.Find("GetCoins");
		BackToMenu = GameObject.Find("BackToMenu");
		UnlockAvail = GameObject.Find("unlockavail");
		Reward.SetActive(false);
		cameraPos = camera.transform.position;
		cameraRot = camera.transform.localEulerAngles;
		cameraQRot = camera.transform.rotation;
		startY = transform.position.y;
		firstShake = true;
		firstSetOnTable = true;
		flipTime = 0;
		flipped = false;
		StartPos = transform.position;
		StartRot = transform.rotation;
		firstRan = true;
		objVel = rb.velocity.magnitude;
		objVelPrev = rb.velocity.magnitude;
		zDiff = Mathf.Abs(camera.transform.position.z-transform.position.z)/4;
		GlobalScript.cameraBlur = false;
	}
	void Update()
	{
		if(pulsing==true)
		{
			if(toRed==true)
			{
				// The lerp factor is 0.005*Time.time, so the fade speeds up the longer the game
				// has run: 0.1 per frame at 20 s, and an instant switch from 200 s on.
				GetComponent<Renderer>().material.SetColor("_Color", Color.Lerp(GetComponent<Renderer>().material.color, Color.red, 0.005f*Time.time));
				if(Time.time-pulseTime > .4f)
				{
					toRed = false;
					pulseTime = Time.time;
				}
			}
			else
			{
				GetComponent<Renderer>().material.SetColor("_Color", Color.Lerp(GetComponent<Renderer>().material.color, baseColor, 0.005f*Time.time));
				if(Time.time-pulseTime > .4f)
				{
					toRed = true;
					pulseTime = Time.time;
				}
			}
		}
		// Return phase: ease the die and camera back to their start poses, then re-arm the spin.
		if(moveBackToNeutral==true)
		{
			GlobalScript.cameraBlur = false;
			firstBounce = false;
			GetCoins.SetActive(true);
				BackToMenu.SetActive(true);
			playedEndSound = false;
			transform.position = Vector3.Lerp(transform.position, StartPos, (8)*Time.deltaTime);
			transform.rotation = Quaternion.Lerp(transform.rotation, StartRot, (8)*Time.deltaTime);
			dx = Mathf.Abs(transform.position.x-StartPos.x);
			dy = Mathf.Abs(transform.position.y-StartPos.y);
			dz = Mathf.Abs(transform.position.z-StartPos.z);
			sd = dx+dy+dz;
			// Lerp clamps t to 1, and 30*Time.time exceeds 1 after the first 1/30 s of play, so
			// the camera rotation snaps back at once.
			camera.transform.rotation = Quaternion.Lerp(camera.transform.rotation, cameraQRot, (30*Time.time));
			camera.transform.position = Vector3.Lerp(camera.transform.position, cameraPos, (16)*Time.deltaTime);
			if((StartPos==transform.position || sd < 0.01f) && Vector3.Distance(camera.transform.position, cameraPos) < 0.001)
			{
                GlobalScript.incrementGenericFlips();
				GlobalScript.incrementGenericFlips();
				GlobalScript.incrementGenericFlips();
                transform.position = StartPos;
				transform.rotation = StartRot;
				moveBackToNeutral=false;
				stopped = false;
				Reward.SetActive(false);
				spinIt();
			}
		}
		else
		{
			// Follows only during flight, after a throw has set flipTime and before the die stops,
			// staying above and behind it.
			if(transform.position != StartPos && transform.rotation != StartRot && flipTime!=0 && stopped==false)
			{
				camera.transform.position = Vector3.Lerp(camera.transform.position, new Vector3(transform.position.x, (transform.position.y+.3f), transform.position.z-zDiff), 4f*Time.deltaTime);
				camera.transform.LookAt(transform.position);
			}
		}
		//WHILE THE OBJECT IS MOVING
		if(stopped==false)
		{
			//capture touch input
			if(!flipped && !moveBackToNeutral)
			{
				// Only the first touch is read, and a throw needs a Began followed by an Ended.
				if(Input.touchCount > 0)
				{
					Touch myTouch = Input.touches[0];
					if(myTouch.phase == TouchPhase.Began)
					{
						firstSetOnTable = false;
						touchOrigin = myTouch.position;
						touchStart = Time.time;
					}
					else if(myTouch.phase==TouchPhase.Ended && touchOrigin.x >= 0)
					{
						// Shorter swipes hit harder, and a swipe held for 2 s or longer gives
						// zero.
						touchLength = 2-(Time.time-touchStart);
						if(touchLength < 0)
						{
							touchLength = 0;
						}
						Vector2 touchEnd = myTouch.position;
						// Screen-size fractions keep the swipe independent of resolution; y uses
						// the magnitude, so a downward swipe still throws forward and up.
						float x = (touchLength* ((touchEnd.x - touchOrigin.x) / Screen.width));
						float y = Mathf.Abs((touchLength*((touchEnd.y - touchOrigin.y) / Screen.height)));
						// Example: a straight upward swipe of half the screen height in 0.5 s
						// gives touchLength 1.5, y 0.75 and flickDir (0, 0.75, 1.5), so
						// flickAmount 2.25 throws with force (0, 45, 90).
						flickDir = new Vector3((x)*2, (y)*1, (y)*2);
						if(SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR")
						{
							flickPoint = new Vector3(transform.position.x + (0.00f), transform.position.y + (1f+0.008f), transform.position.z + (-1f+0.47f));
						}
						else
						{
							flickPoint = new Vector3(0.00f, 0.008f+1f, -1f+.47f);
						}
						// Weak flicks under 0.35 are dropped without throwing.
						flickAmount = Mathf.Abs(flickDir.x)+Mathf.Abs(flickDir.y)+Mathf.Abs(flickDir.z);
						if(flickAmount < .35f)
						{
							flickAmount = .35f;
						}
						else
						{
							GlobalScript.cameraBlur = true;
							GetCoins.SetActive(false);
							BackToMenu.SetActive(false);
							rb.constraints = RigidbodyConstraints.None;
							rb.isKinematic = false;
							rb.AddForceAtPosition(flickDir*60, flickPoint);
							rb.AddTorque(UnityEngine.Random.Range(8,12)/1f, UnityEngine.Random.Range(8,12)/1f, UnityEngine.Random.Range(8,12)/1f);
							flipped = true;
							flipTime = Time.time;
							firstShake = true;
							GlobalScript.checkFlipCounter();
						}
						GlobalScript.showStatusWait();
					}
				}
			}
			if(rb.velocity.magnitude < 2f)
			{
				if(rb.velocity.magnitude > .5f && flipped==true && moveBackToNeutral==false)
				{
					GlobalScript.slowTime();
				}
			}
			// Below speed 0.5 the pulse stops and the current target colour is set at full
			// strength, which fixes the outcome.
			if(rb.velocity.magnitude < .5f && flipped==true && moveBackToNeutral==false)
			{
				pulsing = false;
				if(toRed==true)
				{
					GetComponent<Renderer>().material.SetColor("_Color", Color.red);
				}
				else
				{
					GetComponent<Renderer>().material.SetColor("_Color", baseColor);
				}
			}
			// A rest needs speed under 0.15 for 0.5 s, counted from 1 s after the throw; dropping
			// under half the start height ends the throw at once.
			if((rb.velocity.magnitude < 0.15f && flipped==true && moveBackToNeutral==false && Time.time-flipTime > 1) || transform.position.y <= StartPos.y*0.5)
			{
				GlobalScript.unSlowTime();
				if(restTime==0)
				{
					restTime = Time.time;
				}
				if(Time.time-restTime > .5f || transform.position.y <= StartPos.y*0.5f)
				{
					stopped = true;
					pulsing = false;
					flipped = false;
					firstSetOnTable = true;
					flipTime = Time.time;
					GlobalScript.flipCanceled = false;
					rb.velocity = Vector3.zero;
					rb.angularVelocity = Vector3.zero;
					rb.isKinematic = true;
					firstShake = true;
				}
			}
			else
			{
				restTime = 0;
			}
		}
		else
		{
			if(moveBackToNeutral==false)
			{
				GlobalScript.cameraBlur = false;
				if(pulsing != true)
				{
					if(toRed==true)
					{
						GetComponent<Renderer>().material.SetColor("_Color", Color.red);
					}
					else
					{
						GetComponent<Renderer>().material.SetColor("_Color", baseColor);
					}
				}
				camera.transform.position = Vector3.Lerp(camera.transform.position, new Vector3(transform.position.x, (transform.position.y+.25f), transform.position.z), 4f*Time.deltaTime);
				camera.transform.LookAt(transform.position);
				// Reward becomes active inside this block, so the payout below runs once per
				// throw.
				if(!Reward.activeSelf)
				{
					// Example: boardBonus 1.5 and rolledValue 4 give 1.5*4*4 = 24.
					finalReward = Mathf.RoundToInt(Mathf.Abs(boardBonus*rolledValue*rolledValue));
					GlobalScript.audioSource.loop = false;
					Reward.SetActive(true);
					if(transform.position.y > StartPos.y*.5)
					{
						if(toRed==true)
						{
							if(playedEndSound != true)
							{
								playedEndSound = true;
								GlobalScript.prevFlipped = false;
								RewardRed.SetActive(true);
								RewardGrey.SetActive(false);
								RewardAmount.GetComponentInChildren<Text>().text = "Loss!\n"+boardBonus.ToString("#.0")+" x "+rolledValue+" x "+rolledValue+" = "+finalReward+" Flip Coins";
								// The deduction is capped at the current GlobalScript.flipCoins.
								if(finalReward < GlobalScript.flipCoins)
								{
									GlobalScript.dieRolled(-1*finalReward);
								}
								else
								{
									GlobalScript.dieRolled(-1*GlobalScript.flipCoins);
								}
							}
						}
						else
						{
							if(playedEndSound != true)
							{
								playedEndSound = true;
								GlobalScript.playSuccessSound();
								RewardRed.SetActive(false);
								RewardGrey.SetActive(true);
								RewardAmount.GetComponentInChildren<Text>().text = "Win!\n"+boardBonus.ToString("#.0")+" x "+rolledValue+" x "+rolledValue+" = "+finalReward+" Flip Coins";
								if(GlobalScript.prevFlipped == true)
								{
									// This uses integer division, so rolledValue 5 adds 25/2 = 12.
									RewardAmount.GetComponentInChildren<Text>().text += "\n\nIn A Row Bonus = "+(rolledValue*rolledValue/2)+"!!!";
									finalReward += (Mathf.RoundToInt(rolledValue*rolledValue/2));
								}
								GlobalScript.dieRolled(finalReward);
							}
							// Dropped coins are capped at 50, whatever the payout.
							if(finalReward < 50)
							{
								StartCoroutine(GlobalScript.dropCoinsOnObject(finalReward, new Vector3(transform.position.x, transform.position.y+0.2f, transform.position.z)));
							}
							else
							{
								StartCoroutine(GlobalScript.dropCoinsOnObject(50, new Vector3(transform.position.x, transform.position.y+0.2f, transform.position.z)));
							}
						}
					}
					else
					{
						RewardAmount.GetComponentInChildren<Text>().text = "Sloppy Dice!\n-10 Flip Coins";
						if(playedEndSound != true)
						{
							playedEndSound = true;
							GlobalScript.dieRolled(-10);
						}
					}
				}
				// flipTime was set at rest, so the result shows for 3 s before the return phase.
				if(Time.time-flipTime > 3f)
				{
					GlobalScript.showStatusFlipit();
					flipTime = 0;
					moveBackToNeutral = true;	
					pulsing = true;
				}
			}
		}
	}
	//sound and spark for nudge
	void OnCollisionEnter(Collision other)
	{
		if(firstRan==true)
		{
			ContactPoint contact = other.contacts[0];
			// objTag is "Table" on every path, so the effects depend only on a touch having begun
			// since the last rest, with firstSetOnTable false.
			string objTag = "Table";
			Vector3 sparkPoint = contact.point;
			if(SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR")
			{
				objTag = "Table";
				sparkPoint = transform.position;
			}
			else
			{
				objTag = "Table";
			}
			GlobalScript.soundDelta = Time.time-GlobalScript.soundTime;
			objVel = rb.velocity.magnitude;
			// Needs a speed of at least 0.5 and a change since the last contact, so repeated
			// contacts at one speed add nothing.
			if(objVel >= 0.5 && objVelPrev != objVel)
			{
				if((objTag=="Table" && firstSetOnTable==false) || (SceneManager.GetActiveScene().name == "cupwarsARKit" || SceneManager.GetActiveScene().name == "cupwarsAR") && firstSetOnTable==false)
				{
					// The first impact more than 0.2 s after the throw sparks without the
					// sound-gap check; later ones wait until 0.5 s have passed since
					// GlobalScript.soundTime.
					if(firstShake == true && Time.time-flipTime > .2f)
					{
						Destroy(Instantiate(Resources.Load("Sparks", typeof(GameObject)), sparkPoint, Quaternion.identity), 1);
						firstShake = false;
						GlobalScript.playBounce();
					}
					else if(GlobalScript.soundDelta > .5f)
					{
						Destroy(Instantiate(Resources.Load("Sparks", typeof(GameObject)), sparkPoint, Quaternion.identity), 1);
						GlobalScript.playBounce();
					}
				}
			}
			objVelPrev = objVel;
		}
	}
	/// <summary>
	/// Random.Range(2,3) with ints can only return 2, so the torque is (1,1,1) each time, and
	/// FreezePosition keeps the die spinning in place.
	/// </summary>
	void spinIt()
	{
		rb.constraints = RigidbodyConstraints.FreezePosition;
		rb.isKinematic = false;
		rb.AddTorque(UnityEngine.Random.Range(2,3)/2f, UnityEngine.Random.Range(2,3)/2f, UnityEngine.Random.Range(2,3)/2f);
	}
}
