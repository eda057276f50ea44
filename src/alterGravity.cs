/*
 * Periodically tilts world gravity sideways and back, rotating this object to match and scaling a
 * wind sound with the sideways strength.
 */
using UnityEngine;

public class alterGravity : MonoBehaviour 
{
	float tme;
	AudioSource wind;
	Vector3 newRot;
	// Use this for initialization
	void Start () 
	{
		tme = Time.time;
		wind = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		newRot = (new Vector3(0,0, 90+(Physics.gravity.x*15)));
		transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, newRot, Time.deltaTime*3);
		if(Time.time-tme > 2 && Physics.gravity.x == 0)
		{
			// Every two seconds gravity alternates between a random x and zero; Range(1,9) gives 1
			// to 8, so x is -3 to 4, and drawing 4 leaves x at 0.
			Physics.gravity = new Vector3((UnityEngine.Random.Range(1,9)-4)/1f, -9.81f, 0.0f);
			tme = Time.time;
		}
		if(Time.time-tme > 2 && Physics.gravity.x != 0)
		{
			Physics.gravity = new Vector3(0, -9.81f, 0.0f);
			tme = Time.time;
		}
		wind.volume = Mathf.Abs(Physics.gravity.x)/4;
	}
}
