using UnityEngine;

public class spawnClouds : MonoBehaviour
{

	public GameObject cloudXStart;
	public GameObject cloudXStop;
	public static float xStop;

	float ydiff;
	float zdiff;
	float inBetween;
	float cloudSpawnTime    = 0;
	int cloudNum;
	Vector3 spawnPosition;
	Quaternion spawnRotation;

	public static int numClouds;

	// Use this for initialization
	void Start ()
	{
		// Random.Range with int arguments excludes the upper bound, so 1..30 divided by 10 gives a
		// first gap of 0.1 to 3.0 seconds.
		inBetween = Random.Range (1, 31) / 10f;
		cloudSpawnTime = 0;
		xStop = cloudXStop.transform.position.x;
		// The count starts again with this scene's clouds.
		numClouds = 0;
		// The six start clouds are scattered across x from -19 to 18 instead of all appearing at
		// the start marker.
		spawnIt (true);
		spawnIt (true);
		spawnIt (true);
		spawnIt (true);
		spawnIt (true);
		spawnIt (true);
	}
	void Update ()
	{
		if (Time.time - cloudSpawnTime > inBetween) {
			spawnIt (false);
		}
	}

	void spawnIt (bool first)
	{
		// Spawning stops once the counter reaches 30; only the next scene start lowers it again.
		if (numClouds < 30) {
			if (first) {
				spawnPosition = new Vector3 (
	                Random.Range (1, 40) - 20,
	                cloudXStart.transform.position.y + Random.Range (1, 151) / 10f - 3f,
	                cloudXStart.transform.position.z + Random.Range (1, 31) / 30f
	            );
			} else {
				spawnPosition = new Vector3 (
	                cloudXStart.transform.position.x,
	                cloudXStart.transform.position.y + Random.Range (1, 151) / 10f - 3f,
	                cloudXStart.transform.position.z + Random.Range (1, 31) / 30f
	            );
			}			
			numClouds++;
			// A turn of 1 to 30 degrees about y.
			spawnRotation = Quaternion.Euler (0, Random.Range (1, 31), 0);			
			// Loads one of the prefabs Cloud1 to Cloud4 from Resources; the int upper bound of 5
			// is excluded.
			cloudNum = Random.Range (1, 5);

			Instantiate (Resources.Load ("Cloud" + cloudNum, typeof(GameObject)), spawnPosition, spawnRotation);
			cloudSpawnTime = Time.time;
			// Later gaps range from 0.1 to 6.0 seconds.
			inBetween = Random.Range (1, 61) / 10f;
		}
	}
}
