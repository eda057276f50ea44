using UnityEngine;

public class moveFlare : MonoBehaviour {

	public GameObject flareStart;
	public GameObject flareEnd;

	// Use this for initialization
	void Start () {
		// The flare starts at flareStart and jumps back there on each loop.
		transform.position = flareStart.transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		transform.position = Vector3.Lerp(transform.position, flareEnd.transform.position, Time.deltaTime * 1f);

		// It restarts within 100 units of the end, well before the Lerp slows down to reach it.
		if (Vector3.Distance(transform.position, flareEnd.transform.position) < 100f) {
			transform.position = flareStart.transform.position;
		}

	}
}
