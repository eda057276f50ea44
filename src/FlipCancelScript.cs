/*
 * Sets GlobalScript.flipCanceled when this object is clicked, but only while the status is "Wait".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class FlipCancelScript : MonoBehaviour
{

    void Start()
    {

    }
	void OnMouseDown ()
	{
		clickedOnCancel ();
	}

	public void clickedOnCancel ()
	{
		if (GlobalScript.statusPlanesSide == "Wait") {
			GlobalScript.flipCanceled = true;
		}
	}

}
