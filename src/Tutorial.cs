/*
 * Animates a tutorial arrow that glides back and forth between the start and end objects,
 * switching target every arrowTime seconds. It removes the arrow once the hint is no longer
 * needed. Start and Update test the same condition: any item's locked flag equals 1, a container
 * other than TeaPot is selected in a cupwars scene, the menu scene shows RoomsMain, or any item
 * has a flip count above zero. Any touch also removes it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour {
	Vector3 pos1;
	Vector3 pos2;

	float arrowSpeed = 1f;
	int arrowStage = 1;
	float startDrop;
	bool kinematic = true;
	float posTimer;
	int arrowTime;
	public GameObject start;
	public GameObject end;
	bool firstSwipe;
	// Use this for initialization
	void Start () {

		arrowTime = 2;
		arrowSpeed = 5f;

		pos1 = start.transform.position;
		pos2 = end.transform.position;

		// Because && binds tighter than ||, the TeaPot test pairs only with the cupwars scene
		// check. In other scenes the selected container does not matter.
		if(GlobalScript.cupLocked == 1 || GlobalScript.waterjugLocked == 1 || GlobalScript.mugLocked == 1 ||
			GlobalScript.cerealboxLocked == 1 || GlobalScript.cylinderLocked == 1 || GlobalScript.wineLocked == 1 ||
			GlobalScript.batteryLocked == 1 || GlobalScript.trafficconeLocked == 1 || GlobalScript.hammerLocked == 1 ||
			GlobalScript.stumpLocked == 1 || GlobalScript.stoolLocked == 1 || GlobalScript.greenbottleLocked == 1 ||
			GlobalScript.bottleLocked == 1 || GlobalScript.markerLocked == 1 || GlobalScript.discusLocked == 1 || 
			GlobalScript.dumptruckLocked == 1 || GlobalScript.flashlightLocked == 1 || GlobalScript.mailboxLocked == 1 ||
			GlobalScript.ketchupLocked == 1 || firstSwipe == true || GlobalScript.containerSelected != "TeaPot" && 
			(SceneManager.GetActiveScene().name == "cupwars" || SceneManager.GetActiveScene().name == "cupwarsAR" || SceneManager.GetActiveScene().name == "cupwarsARKit")  ||
			(GlobalScript.menuViewing == "RoomsMain" && SceneManager.GetActiveScene().name == "menu") || 
			(GlobalScript.cupFlip > 0 || GlobalScript.waterjugFlip > 0 || GlobalScript.mugFlip > 0 ||
			GlobalScript.cerealboxFlip > 0 || GlobalScript.cylinderFlip > 0 || GlobalScript.wineFlip > 0 ||
			GlobalScript.batteryFlip > 0 || GlobalScript.trafficconeFlip > 0 || GlobalScript.hammerFlip > 0 ||
			GlobalScript.stumpFlip > 0 || GlobalScript.stoolFlip > 0 || GlobalScript.greenbottleFlip > 0 ||
			GlobalScript.bottleFlip > 0 || GlobalScript.markerFlip > 0 || GlobalScript.discusFlip > 0 ||
			GlobalScript.dumptruckFlip > 0 || GlobalScript.flashlightFlip > 0 || GlobalScript.mailboxFlip > 0 || 
			GlobalScript.ketchupFlip > 0 || GlobalScript.teapotFlip > 0))
		{
			// Destroy takes effect at the end of the frame, so SetActive(false) hides the arrow at
			// once.
			Destroy (gameObject);
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(GlobalScript.cupLocked == 1 || GlobalScript.waterjugLocked == 1 || GlobalScript.mugLocked == 1 ||
			GlobalScript.cerealboxLocked == 1 || GlobalScript.cylinderLocked == 1 || GlobalScript.wineLocked == 1 ||
			GlobalScript.batteryLocked == 1 || GlobalScript.trafficconeLocked == 1 || GlobalScript.hammerLocked == 1 ||
			GlobalScript.stumpLocked == 1 || GlobalScript.stoolLocked == 1 || GlobalScript.greenbottleLocked == 1 ||
			GlobalScript.bottleLocked == 1 || GlobalScript.markerLocked == 1 || GlobalScript.discusLocked == 1 || 
			GlobalScript.dumptruckLocked == 1 || GlobalScript.flashlightLocked == 1 || GlobalScript.mailboxLocked == 1 ||
			GlobalScript.ketchupLocked == 1 || firstSwipe == true || GlobalScript.containerSelected != "TeaPot" && 
			(SceneManager.GetActiveScene().name == "cupwars" || SceneManager.GetActiveScene().name == "cupwarsAR" || SceneManager.GetActiveScene().name == "cupwarsARKit")  ||
			(GlobalScript.menuViewing == "RoomsMain" && SceneManager.GetActiveScene().name == "menu") || 
			(GlobalScript.cupFlip > 0 || GlobalScript.waterjugFlip > 0 || GlobalScript.mugFlip > 0 ||
			GlobalScript.cerealboxFlip > 0 || GlobalScript.cylinderFlip > 0 || GlobalScript.wineFlip > 0 ||
			GlobalScript.batteryFlip > 0 || GlobalScript.trafficconeFlip > 0 || GlobalScript.hammerFlip > 0 ||
			GlobalScript.stumpFlip > 0 || GlobalScript.stoolFlip > 0 || GlobalScript.greenbottleFlip > 0 ||
			GlobalScript.bottleFlip > 0 || GlobalScript.markerFlip > 0 || GlobalScript.discusFlip > 0 ||
			GlobalScript.dumptruckFlip > 0 || GlobalScript.flashlightFlip > 0 || GlobalScript.mailboxFlip > 0 || 
			GlobalScript.ketchupFlip > 0 || GlobalScript.teapotFlip > 0))
		{
			Destroy (gameObject);
			gameObject.SetActive(false);

			kinematic = false;
			startDrop = Time.time;
		}
		// Any touch on screen dismisses the tutorial, and the kinematic check below destroys it in
		// the same frame.
		if  (Input.touchCount > 0)
		{
			kinematic = false;
			startDrop = Time.time;
		}
		// posTimer starts at 0, so the first switch to stage 2 happens once Time.time passes 2
		// seconds. After that the stage flips every 2 seconds.
		if(arrowStage == 1 && Time.time - posTimer > arrowTime)
		{
			posTimer = Time.time;
			arrowStage = 2;
		}
		if(arrowStage == 2 && Time.time - posTimer > arrowTime)
		{
			posTimer = Time.time;
			arrowStage = 1;
		}

		if(kinematic == false)
		{
			Destroy (gameObject);
			gameObject.SetActive(false);
		}
		else
		{
			if(arrowStage == 1)
			{
				// Each frame the arrow covers arrowSpeed times the frame time of the remaining
				// distance, about 8% at 60 fps. It slows as it nears the target and may not reach
				// it before the stage flips.
				transform.position = Vector3.Lerp(transform.position, pos1,arrowSpeed * Time.deltaTime);
			}
			else if(arrowStage == 2)
			{
				transform.position = Vector3.Lerp(transform.position, pos2,arrowSpeed * Time.deltaTime);
			}
		}
	}
}
