/*
 * Lets the selected container ride along with a moving part: on contact it is parented next to the
 * cylinder reference, and on separation it is unparented. Its local scale is restored or, in the
 * helicopter room, set to an eighth of the container's scale recorded at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class gearRideMe : MonoBehaviour
{
	Vector3 origScale;
	Vector3 otherScale;

	public GameObject cylinder;

	void Start ()
	{
		origScale = GlobalScript.containerSelectedGO.transform.localScale;
	}

	void Update ()
	{
	}


	void OnCollisionEnter (Collision other)
	{
		
		// The container is recognised by its rigidbody name matching containerSelected.
		if (other.rigidbody != null && other.rigidbody.name == GlobalScript.containerSelected) {
			otherScale = other.transform.localScale;
			if (name != "Table" && !other.rigidbody.isKinematic) {
				// Only non-kinematic containers, meaning ones in mid-flick, are attached, and
				// never by an object named "Table".
				other.transform.SetParent (cylinder.gameObject.transform.parent);
			}
			if (GlobalScript.roomSelected == "helicopter") {
				other.transform.localScale = new Vector3 (origScale.x / 8, origScale.y / 8, origScale.z / 8);
			
			} else {
				// SetParent keeps world scale by adjusting localScale, so the pre-parent local
				// scale is written back.
				other.transform.localScale = otherScale;
			
			}
		}
		
	}

	void OnCollisionExit (Collision other)
	{
		// On separation the container is detached to the root, and its local scale is restored
		// after SetParent adjusts it.
		if (other.rigidbody != null && other.rigidbody.name == GlobalScript.containerSelected && !other.rigidbody.isKinematic) {
			otherScale = other.transform.localScale;
			other.transform.SetParent (null);
			other.transform.localScale = otherScale;
		}
	}


}
