/*
 * Counts live instances in cupwarsARKitController.numPlanes: one added on Start, one removed on
 * OnDestroy, clamped so the count never drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.iOS;
using UnityEngine.SceneManagement;

public class ARKitPlane : MonoBehaviour {

	// Use this for initialization
	void Start () {
			cupwarsARKitController.numPlanes++;
	}

	void OnDestroy () {
		cupwarsARKitController.numPlanes--;
		if(cupwarsARKitController.numPlanes<0)
		{
			cupwarsARKitController.numPlanes = 0;
		}
	}
	void Update()
	{

	}
}
