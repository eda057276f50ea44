/*
 * Shows a brief in-a-row marker: Start freezes the body and plays the success sound, and Update
 * later removes it with an explosion effect after a timed sequence.
 */
using UnityEngine;

using GameSparks.Core;
using GameSparks.Api;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

using UnityEngine.SceneManagement;

public class InaRowScript : MonoBehaviour {

	public int inarowPhase = 1;

	public float startTime;

	public Rigidbody inarowrb;

	// Use this for initialization
	void Start () {
		startTime = Time.time;

		inarowrb = GetComponent<Rigidbody>();

		inarowrb.isKinematic = true;

		GlobalScript.playSuccessSound();
	}
	
	// Update is called once per frame
	void Update () {

        // In the cupwars scene the marker spends 1 s frozen (phase 1) and 1 s under physics (phase
        // 2), then explodes and is removed; phase 0 is never read again.
        if (SceneManager.GetActiveScene().name == "cupwars"){ //for some reason it doesn't want to unfreeze rigidbody in all rooms

            if ((inarowPhase == 1) && ((Time.time - startTime) > 1f)) {

                inarowPhase = 2;

                startTime = Time.time;

                inarowrb.isKinematic = false;

            } else if ((inarowPhase == 2) && ((Time.time - startTime) > 1f)) {

                inarowPhase = 0;

                GameObject explosion = Instantiate(Resources.Load("MenuSelectExplosion", typeof(GameObject)), transform.position, transform.rotation) as GameObject;

                Destroy(explosion,1f);

                Destroy (gameObject);

            }

        } else {

			// Other scenes keep the body kinematic for 3 s, then explode and remove it.
			if (((Time.time - startTime) > 3f)) {

				GameObject explosion = Instantiate(Resources.Load("MenuSelectExplosion", typeof(GameObject)), transform.position, transform.rotation) as GameObject;

				Destroy(explosion,1f);

				Destroy (gameObject);

			}

		}

	}
}
