using UnityEngine;

/*This script is connected to the Background GameObject
 * the script's function is to attach a background image
 * to the local script. This is for the purpose of changing
 * the background. 
 * */
//Attachment: Background
//Description: Attaches a background image to BackgroundScript
public class BackgroundScript : MonoBehaviour {
	
	Texture menuBackground;
	Renderer gb;

	void Start () {

	}//End Start
	
	void Update () {

	}//End Update
}//End Class
