/*
 * Moves the main menu camera and the Bank each physics step according to the shared
 * GlobalScript.menuViewing string. Horizontal swipes switch it between Main, Left and Right,
 * clicking this object sets Main, and the Main, RoomsMain and Flippable branches here ease the
 * camera toward their targets. It also plays the spin of the three GetCoins objects that
 * GlobalScript.spinGetCoins requests.
 */
using UnityEngine;

public class BackToMainArrowScript : MonoBehaviour {
	Vector3 newMenuCameraPos;
	Vector3 newMenuCameraLookAt;
	Vector3 newBankPos;
	Vector3 la;
	Quaternion GCStartRot;

	GameObject menuCamera;
	GameObject bank;
	GameObject GC;
	GameObject GCR;
	GameObject GCL;
	Rigidbody GCr;
	Rigidbody GCRr;
	Rigidbody GCLr;
	float speed = 0.4f;

	Camera mcamera;
	float fovLerp;
	Vector2 touchOrigin = -Vector2.one;	//Used to store location of screen touch origin for mobile controls.
	bool swipeOver = true;
	float touchLength;

	// Use this for initialization
	void Start () {
		menuCamera = GameObject.Find("Main Camera");
		bank = GameObject.Find ("Bank");
		GC = GameObject.Find ("GetCoins");
		GCR = GameObject.Find ("GetCoinsRight");
		GCL = GameObject.Find ("GetCoinsLeft");
		GCr = GC.GetComponent<Rigidbody> ();
		GCRr = GCR.GetComponent<Rigidbody> ();
		GCLr = GCL.GetComponent<Rigidbody> ();
		GCStartRot = GCr.transform.rotation;

		mcamera = menuCamera.GetComponent<Camera>();

		newMenuCameraPos = new Vector3(0, 1, -6.5f);
	}

	// Update is called once per frame
	void FixedUpdate()
	{
		if (Input.touchCount > 0) {
			Touch myTouch = Input.touches [0];
			if (myTouch.phase == TouchPhase.Began && swipeOver == true) {
				swipeOver = false;
				touchOrigin = myTouch.position;
			} else if (myTouch.phase == TouchPhase.Ended && touchOrigin.x >= 0 && swipeOver == false) {
				Vector2 touchEnd = myTouch.position;
				if (touchOrigin.x > touchEnd.x) {
					touchLength = touchOrigin.x - touchEnd.x;
				} else {
					touchLength = touchEnd.x - touchOrigin.x;
				}
				swipeOver = true;

				// Only swipes longer than 200 pixels horizontally count, and vertical travel is
				// ignored. Swiping right from Main opens Left and swiping left opens Right, but
				// only while the camera x is within -2..2. Swiping back returns to Main.
				if (touchLength > 200) {
					if (touchEnd.x - touchOrigin.x > 0 && GlobalScript.menuViewing == "Main" &&
					   menuCamera.transform.position.x < 2 && menuCamera.transform.position.x > -2) {
						GlobalScript.menuViewing = "Left";
					} else if (touchEnd.x - touchOrigin.x < 0 && GlobalScript.menuViewing == "Main" &&
					           menuCamera.transform.position.x < 2 && menuCamera.transform.position.x > -2) {
						GlobalScript.menuViewing = "Right";
					} else if (touchEnd.x - touchOrigin.x < 0 && GlobalScript.menuViewing == "Left" &&
					           menuCamera.transform.position.x < 12) {
						GlobalScript.menuViewing = "Main";
					} else if (touchEnd.x - touchOrigin.x > 0 && GlobalScript.menuViewing == "Right" &&
					           menuCamera.transform.position.x > 12) {
						GlobalScript.menuViewing = "Main";
					}
				}
			}
		}


		if (GlobalScript.spinGetCoins == true) {
			// Lerping y toward y+360 advances it by 36 times the step time on each call, which is
			// 0.72 degrees at a 0.02 s step. The spin ends when GetCoins' y enters 135..145, and
			// then all three objects snap back to its start rotation.
			GCr.transform.localEulerAngles = Vector3.Lerp (GC.transform.localEulerAngles, 
				new Vector3(GC.transform.localEulerAngles.x, GC.transform.localEulerAngles.y + 360, GC.transform.localEulerAngles.z), 
				0.1f * Time.deltaTime);
			GCRr.transform.localEulerAngles = Vector3.Lerp (GCR.transform.localEulerAngles, 
				new Vector3(GCR.transform.localEulerAngles.x, GCR.transform.localEulerAngles.y + 360, GCR.transform.localEulerAngles.z), 
				0.1f * Time.deltaTime);
			GCLr.transform.localEulerAngles = Vector3.Lerp (GCL.transform.localEulerAngles, 
				new Vector3(GCL.transform.localEulerAngles.x, GCL.transform.localEulerAngles.y + 360, GCL.transform.localEulerAngles.z), 
				0.1f * Time.deltaTime);

			if(GCr.transform.localEulerAngles.y > 135 && GCr.transform.localEulerAngles.y < 145) {
				GCr.transform.rotation = GCStartRot;
				GCRr.transform.rotation = GCStartRot;
				GCLr.transform.rotation = GCStartRot;
				GlobalScript.spinGetCoins = false;
			}
		}
		if (GlobalScript.menuViewing == "Flippable") {
			// The camera rises 1 unit above the touched point and turns toward a point 10 units
			// further along z. The field of view widens by 40 times the blend factor on every step
			// while this view lasts.
			newMenuCameraPos = new Vector3 (GlobalScript.touchedPos.x, GlobalScript.touchedPos.y + 1, GlobalScript.touchedPos.z);
			newMenuCameraLookAt = new Vector3 (GlobalScript.touchedPos.x, GlobalScript.touchedPos.y + 1, GlobalScript.touchedPos.z + 10);

			la = Vector3.Lerp (menuCamera.transform.position + menuCamera.transform.forward, newMenuCameraLookAt, speed * Time.deltaTime);
			menuCamera.transform.LookAt (la);
			menuCamera.transform.position = Vector3.Lerp(menuCamera.transform.position, newMenuCameraPos, speed * Time.deltaTime);

			fovLerp = Mathf.Lerp(mcamera.fieldOfView, mcamera.fieldOfView + 40, speed * Time.deltaTime);
			mcamera.fieldOfView = fovLerp;
		}
		if (GlobalScript.menuViewing == "Main" && menuCamera.transform.position != newMenuCameraPos) {
			newBankPos = new Vector3 (6, 6, 0);
			
			// While the camera is still over a side menu (|x| between 2 and 15), the target is
			// pulled in to z -4. It goes back to -6.5 once the camera nears the centre, which
			// gives an in-and-out move.
			if (menuCamera.transform.position.x < 15 && menuCamera.transform.position.x > 2 || 
				menuCamera.transform.position.x > -15 && menuCamera.transform.position.x < -2) {
				newMenuCameraPos = new Vector3 (0, 1, -4);
			} else {
				newMenuCameraPos = new Vector3 (0, 1, -6.5f);
			}
			menuCamera.transform.position = Vector3.Lerp(menuCamera.transform.position, newMenuCameraPos, 1.5f * Time.deltaTime);
			bank.transform.position = Vector3.Lerp(bank.transform.position, newBankPos, (0.5f) * Time.deltaTime);
			GlobalScript.mainCameraPos = menuCamera.transform.position;
		}

		// These lines run on every step, so the Main check above compares the camera with the
		// RoomsMain target left from the previous step.
		newBankPos = new Vector3(6, 27, 0);
		newMenuCameraPos = new Vector3(0, 22, -6.5f);
		newMenuCameraLookAt = new Vector3(0, 22, 0);
		if (GlobalScript.menuViewing == "RoomsMain" && menuCamera.transform.position != newMenuCameraPos) {
			// The look-at point drifts at a tenth of speed while the field of view eases to 60.
			// The camera rises to the rooms level at y 22 and the bank rises to y 27.
			la = Vector3.Lerp (menuCamera.transform.position + menuCamera.transform.forward, newMenuCameraLookAt, (speed * 0.1f) * Time.deltaTime);
			menuCamera.transform.LookAt (la);

			fovLerp = Mathf.Lerp(mcamera.fieldOfView, 60, (speed * 2) * Time.deltaTime);
			mcamera.fieldOfView = fovLerp;

			menuCamera.transform.position = Vector3.Lerp (menuCamera.transform.position, newMenuCameraPos, 1f * Time.deltaTime);
			bank.transform.position = Vector3.Lerp (bank.transform.position, newBankPos, (0.5f) * Time.deltaTime);
			GlobalScript.mainCameraPos = menuCamera.transform.position;
		}
	}

	void OnMouseDown()
	{
		GlobalScript.menuViewing = "Main";
	}
}
