/*
 * Lets the selected container or the "8ball" ride along with this object: on contact it is
 * reparented under this object's parent, and on exit it is unparented. The helicopter room forces
 * one eighth of the container's Start scale while riding and restores it afterwards.
 */
using UnityEngine;

public class rideMe : MonoBehaviour
{
	Vector3 origScale;
	Vector3 otherScale;
	void Start()
	{
		// Captured from GlobalScript.containerSelectedGO once, at Start.
		origScale = GlobalScript.containerSelectedGO.transform.localScale; 
   	}

	void Update()
	{
	}

	void OnCollisionEnter(Collision other) {
		if (other.rigidbody != null) {
			if (other.rigidbody.name == GlobalScript.containerSelected || other.rigidbody.name == "8ball") {
				// SetParent keeps world size by changing localScale, so the earlier localScale is
				// saved and re-applied afterwards.
				otherScale = other.transform.localScale; 
				other.transform.SetParent (this.gameObject.transform.parent);
				if (GlobalScript.roomSelected == "helicopter") {
					other.transform.localScale = new Vector3 (origScale.x / 8, origScale.y / 8, origScale.z / 8); 
				}
				else {
					other.transform.localScale = otherScale; 
				}
			}
		}
	}

	void OnCollisionExit(Collision other) {
		if (other.rigidbody != null) {
			if (other.rigidbody.name == GlobalScript.containerSelected || other.rigidbody.name == "8ball") {
				otherScale = other.transform.localScale; 
				other.transform.SetParent (null);
				if (GlobalScript.roomSelected == "helicopter") {
					other.transform.localScale = origScale;  
				}
				else {
					other.transform.localScale = otherScale; 
				}
			}
		}
	}
}
