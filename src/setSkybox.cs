/*
 * At Start, makes newSkybox the global skybox and, if a "Main Camera" exists, its Skybox material.
 */
using UnityEngine;

public class setSkybox : MonoBehaviour
{
   	public Material newSkybox; 
	GameObject maincamera; 
    
	void Start()
	{
  		RenderSettings.skybox = newSkybox;
		maincamera = GameObject.Find ("Main Camera");
		if (maincamera != null) {
			maincamera.GetComponent<Skybox> ().material = newSkybox;
		}
   	}
}
