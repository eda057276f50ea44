/*
 * When GlobalScript.menuViewing is Right, eases the menu camera toward x 15 and the Bank toward
 * (21,6,0) on each physics step, and publishes the camera position to GlobalScript.mainCameraPos.
 * Clicking this object selects Right.
 */
using UnityEngine;

public class MainRightArrowScript : MonoBehaviour {
	Vector3 newMenuCameraPos;
	Vector3 newBankPos;

	GameObject menuCamera;
	GameObject bank;
	
	// Use this for initialization
	void Start () {
		menuCamera = GameObject.Find("Main Camera");
		bank = GameObject.Find ("Bank");
		newBankPos = new Vector3 (21, 6, 0);
		newMenuCameraPos = new Vector3(15, 1, -6.5f);
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if (GlobalScript.menuViewing == "Right") {
			if (menuCamera.transform.position != newMenuCameraPos || menuCamera.transform.position.z == -4) {
				
				// While the camera is between x 0 and 12, the target is pulled in to z -4. It is
				// set back to -6.5 once the camera passes 12.
				if (menuCamera.transform.position.x < 12 && menuCamera.transform.position.x > 0) {
					newMenuCameraPos = new Vector3 (15, 1, -4);
				} else {
					newMenuCameraPos = new Vector3 (15, 1, -6.5f);
				}
				
				menuCamera.transform.position = Vector3.Lerp (menuCamera.transform.position, newMenuCameraPos, 1.5f * Time.deltaTime);
				bank.transform.position = Vector3.Lerp (bank.transform.position, newBankPos, (0.5f) * Time.deltaTime);
				GlobalScript.mainCameraPos = menuCamera.transform.position;
			}
		}
	}

	void OnMouseDown()
	{
		GlobalScript.menuViewing = "Right";
	}
}
