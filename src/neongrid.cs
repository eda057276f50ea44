/*
 * Drops this object from the table. TableCenter starts falling 3 s after Start, and other objects
 * 3 s after a body not tagged floor, Table or cube first leaves them. Falling below y 0.3 adds 0.1
 * to GlobalScript.tableBonus, refreshes the payout and removes the object.
 */
using UnityEngine;

public class neongrid : MonoBehaviour {
	float touched = 0f;
	float tablecenter;

	void Start() {

		if (gameObject.name == "TableCenter") {

			tablecenter = Time.time;
		
		}

	}

	void Update(){
		// Requiring kinematic without gravity makes each release run once; tablecenter > 0 limits
		// this to a TableCenter that recorded a positive start time.
		if ((gameObject.name == "TableCenter") && ((Time.time - tablecenter) > 3f) && (tablecenter > 0f) && gameObject.GetComponent<Rigidbody>().isKinematic && !gameObject.GetComponent<Rigidbody>().useGravity) {

			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.GetComponent<Rigidbody>().useGravity = true;

		}

		if ((touched > 0f) && ((Time.time - touched) > 3f) && gameObject.GetComponent<Rigidbody>().isKinematic && !gameObject.GetComponent<Rigidbody>().useGravity) {

			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.GetComponent<Rigidbody>().useGravity = true;

		}

		if (transform.position.y < 0.3f) {

			GameObject explosion = Instantiate(Resources.Load("UnlockExplosion", typeof(GameObject)), transform.position, transform.rotation) as GameObject;

			Destroy(explosion,0.5f);


			GlobalScript.tableBonus += 0.1f;

			// The same payout choice as InaRowStatusScript: in-a-row while prevFlipped is set.
			if (GlobalScript.prevFlipped) {

				GlobalScript.setInARowPayout ();

			} else {

				GlobalScript.setPayout ();

			}

			Destroy (gameObject);

		}
	}

	void OnCollisionEnter(Collision collision){
		// This collision path itself removes a low, falling object without adding tableBonus.
		if (gameObject.GetComponent<Rigidbody>().useGravity && transform.position.y < 0.3f) {

			GameObject explosion = Instantiate(Resources.Load("UnlockExplosion", typeof(GameObject)), transform.position, transform.rotation) as GameObject;

			Destroy(explosion,0.5f);

			Destroy (gameObject);
		}
	}

	void OnCollisionExit(Collision collision){

		if (collision.rigidbody != null) {

			// Only the first qualifying exit is recorded, and only before the object starts
			// falling.
			if ((touched == 0f) && (collision.rigidbody.tag != "floor") && (collision.rigidbody.tag != "Table") && (collision.rigidbody.tag != "cube") && !gameObject.GetComponent<Rigidbody>().useGravity) {

				touched = Time.time;

			}

		}

	}
}
