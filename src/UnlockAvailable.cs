/*
 * Handles a tap on the unlock-available icon: it puts a PleaseWait overlay on the canvas, marks
 * the tap in GameSparksManager and loads scene 5 for the die unlock type or scene 2 for any other.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

public class UnlockAvailable : MonoBehaviour
{

    /// <summary>
    /// Set on the first tap and never cleared here, so each instance starts one overlay and one
    /// scene load at most.
    /// </summary>
    bool loading = false;
    GameObject pleaseWait;
    public Image unlockAvailIcon;            
    public GameObject thisCanvas;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void unlockAvailTapped()
    {

        // Cleared first, so a repeat tap while loading leaves it false.
        GameSparksManager.unlockAvailableTapped = false;

        if (!loading)
        {
            pleaseWait = Instantiate(Resources.Load("PleaseWait", typeof(GameObject)), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            pleaseWait.transform.parent = thisCanvas.transform;
            pleaseWait.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            pleaseWait.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            loading = true;

            GameSparksManager.unlockAvailableTapped = true;

            if (GameSparksManager.unlockAvailableType == "die") {
                GlobalScript.LoadScene(5);
            }
            else {
                GlobalScript.LoadScene(2);
            }
        }
    }



	public void OnEnable() {
        if (unlockAvailIcon != null)
        {
            unlockAvailIcon.sprite = Resources.Load<Sprite>("clear");
        }
	}

}
