/*
 * After lifetime seconds, spawns an UnlockExplosion at a fixed world position that is removed a
 * second later, then destroys this object.
 */
using UnityEngine;

public class explodeMe : MonoBehaviour 
{
	float birth;
	public float lifetime;
	public GameObject explode;
	public GameObject canvas;
	void Start () 
	{
		birth = Time.time;
		canvas = GameObject.Find("Canvas");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time-birth > lifetime)
		{
			// explode is assigned inside the Destroy call so it can be renamed before the delay
			// ends.
			Destroy(explode = Instantiate(Resources.Load("UnlockExplosion", typeof(GameObject)), new Vector3(0, 1.305f, -0.637f), Quaternion.identity) as GameObject, 1);
			explode.name = "knockoffExplode";
			Destroy(gameObject);
		}
	}
}
