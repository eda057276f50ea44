/*
 * Hides this panel about four seconds after GlobalScript.showConnectionStatus turns false.
 */
using UnityEngine;
using UnityEngine.UI;


public class ConnectionStatus : MonoBehaviour 
{
	public float startTime;
	public bool startHiding;
	void Start () 
	{
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// startHiding makes the timer start only once, on the first frame the flag is seen false
		// while the panel is visible.
		if(GlobalScript.showConnectionStatus==false && startHiding==false && gameObject.activeSelf==true)
		{
			startTime = Time.time;
			startHiding = true;
		}
		if(Time.time-startTime > 4 && GlobalScript.showConnectionStatus==false && startHiding==true && gameObject.activeSelf==true)
		{
			startHiding = false;
			gameObject.SetActive(false);
		}
	}
	public void TryAgainClick()
	{
	}
}
