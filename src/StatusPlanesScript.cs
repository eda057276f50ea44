/*
 * Slides two status planes, a flip plane and a cancel plane, between a shown and a hidden
 * position, depending on GlobalScript.statusPlanesSide and GameSparksManager.objectPlaced. Start
 * records both target positions from marker objects, and Update then eases the planes toward them.
 * When an object is placed, "FlipIt" shows the flip plane and hides the cancel plane, and "Wait"
 * does the reverse. With nothing placed, both planes go to the hidden spot.
 */
using UnityEngine;

public class StatusPlanesScript : MonoBehaviour
{
	Vector3 statusShowPos;
	Vector3 statusHidePos;
	public GameObject statusHidePosObj;
	public GameObject statusShowPosObj;
	
	public GameObject flipObj;
	public GameObject cancelObj;

	void Start ()
	{
		statusShowPos = statusShowPosObj.transform.position;
		statusHidePos = statusHidePosObj.transform.position;


		// In the pool room the cancel plane is switched off here, although Update still moves its
		// transform.
		if(GlobalScript.roomSelected == "PoolRoom") cancelObj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Movement runs only while some plane is more than 0.1 units from its target for the
		// current state, so the planes come to rest up to 0.1 units away instead of creeping on
		// forever.
		if ((Vector3.Distance (flipObj.transform.position, statusShowPos) > 0.1f
			|| Vector3.Distance (cancelObj.transform.position, statusHidePos) > 0.1f)
			&& GlobalScript.statusPlanesSide == "FlipIt"
			&& GameSparksManager.objectPlaced
		    || (Vector3.Distance (cancelObj.transform.position, statusShowPos) > 0.1f
			|| Vector3.Distance (flipObj.transform.position, statusHidePos) > 0.1f)
			&& GlobalScript.statusPlanesSide == "Wait"
			&& GameSparksManager.objectPlaced
		    || !GameSparksManager.objectPlaced
			&& (Vector3.Distance (flipObj.transform.position, statusHidePos) > 0.1f
			|| Vector3.Distance (cancelObj.transform.position, statusHidePos) > 0.1f)
		) {
			if (GameSparksManager.objectPlaced) {
				if (GlobalScript.statusPlanesSide == "FlipIt") {
					// A factor of 5 × deltaTime closes about 8 percent of the remaining gap each
					// frame at 60 fps, so the motion starts fast and slows down near the end.
					flipObj.transform.position = Vector3.Lerp (
                        flipObj.transform.position,
                        statusShowPos,
                        5 * Time.deltaTime
                    );					
					cancelObj.transform.position = Vector3.Lerp (
                        cancelObj.transform.position,
                        statusHidePos,
                         5 * Time.deltaTime
                    );
				}
				if (GlobalScript.statusPlanesSide == "Wait") {
					flipObj.transform.position = Vector3.Lerp (
						flipObj.transform.position,
						statusHidePos,
						5 * Time.deltaTime
					);					
					cancelObj.transform.position = Vector3.Lerp (
						cancelObj.transform.position,
						statusShowPos,
						5 * Time.deltaTime
					);
				}
			} else {
				if (Vector3.Distance(flipObj.transform.position, statusHidePos) > 0.1f
				   || Vector3.Distance(cancelObj.transform.position, statusHidePos) > 0.1f) {
					flipObj.transform.position = Vector3.Lerp (
						flipObj.transform.position,
						statusHidePos,
						5 * Time.deltaTime
					);
					
					cancelObj.transform.position = Vector3.Lerp (
						cancelObj.transform.position,
						statusHidePos,
						5 * Time.deltaTime
					);
				}
			}
		}
	}
}
