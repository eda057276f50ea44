/*
 * Sets the static die.boardBonus multiplier from this trigger's object name whenever any collider
 * enters it; other names leave it unchanged.
 */
using UnityEngine;

public class boardBonuses : MonoBehaviour 
{
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	void OnTriggerEnter(Collider other)
	{
		if(name=="ThreeBonus")
		{
			die.boardBonus = 3f;
		}
		if(name=="TwoBonus")
		{
			die.boardBonus = 2f;
		}
		if(name=="OnePointFiveBonus")
		{
			die.boardBonus = 1.5f;
		}
		if(name=="OneBonus")
		{
			die.boardBonus = 1f;
		}
		if(name=="PointFiveBonus")
		{
			die.boardBonus = 0.5f;
		}
	}
}
