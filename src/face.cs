using UnityEngine;

public class face : MonoBehaviour 
{
	public GameObject dieObject;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	/// <summary>
	/// Face objects are named by their digit; the face touching something other than the die or a
	/// coin sets the roll.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		if(other.name!=dieObject.name && other.tag!="FlipCoin")
		{
			die.rolledValue = int.Parse(name);
		}
	}
}
