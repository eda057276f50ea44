/*
 * Cycles through three stages on a random timer: stage 1 fades the material's alpha in and moves
 * rain from rainStart to its original centre, stage 2 holds, and stage 3 fades out and moves rain
 * toward rainEnd. The table is active only while rain is within 2 units of that centre.
 */
using UnityEngine;

public class rainbowConnection : MonoBehaviour
{
	/// <summary>
	/// Starting at 2 makes the first timer expiry enter stage 3, the fade-out.
	/// </summary>
	private int stage = 2;
	private float travelStart;
	private int travelTime; 
	private float lerpRate = 4f; 
	public GameObject table; 
	public GameObject rain;
	public GameObject rainStart;
	public GameObject rainEnd; 
	private Color startColor; 
	private Color clearColor; 
	private Vector3 rainCenter;

	void Start()
	{
		travelStart = Time.time; 
		// Random.Range with ints excludes the maximum, giving 1 to 3, so the first stage lasts 2
		// to 4 seconds; later stages last 3 to 5.
		travelTime = Random.Range (1, 4) + 1;
		rainCenter = rain.transform.position; 
		startColor = GetComponent<Renderer> ().material.color; 
		clearColor = new Color (startColor.r, startColor.g, startColor.b, 0); 
	}

	void Update()
	{
		if (Time.time - travelStart > travelTime) {
			travelStart = Time.time; 
			travelTime = Random.Range (1, 4) + 2;
			stage++; 
			if (stage > 3) {
				stage = 1;
			}
			if (stage == 1) {
				// Entering stage 1 puts rain back at rainStart before it eases toward the centre.
				rain.transform.position = rainStart.transform.position; 
			}
		}
		if (stage == 1) {
			// travelTime over lerpRate sets the easing speed: 4 / 4 gives a factor of deltaTime
			// per frame.
			GetComponent<Renderer> ().material.color = new Color (startColor.r, startColor.g, startColor.b, Mathf.Lerp (GetComponent<Renderer> ().material.color.a, startColor.a, (travelTime / lerpRate) * Time.deltaTime));
			rain.transform.position = Vector3.Lerp (rain.transform.position, rainCenter, (travelTime / lerpRate) * Time.deltaTime); 
		} 
		if (stage == 3) {
			GetComponent<Renderer> ().material.color = new Color (startColor.r, startColor.g, startColor.b, Mathf.Lerp (GetComponent<Renderer> ().material.color.a, clearColor.a, (travelTime / lerpRate) * Time.deltaTime));
			rain.transform.position = Vector3.Lerp (rain.transform.position, rainEnd.transform.position, (travelTime / lerpRate) * Time.deltaTime); 
		}
		if (Vector3.Distance (rain.transform.position, rainCenter) <= 2) {
			table.SetActive (true);
		} else {
			table.SetActive (false); 
		}
	}
}
