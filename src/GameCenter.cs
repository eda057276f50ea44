using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

public class GameCenter : MonoBehaviour
{

    /// <summary>
    /// Kept for the inspector; Start destroys the object on every platform, so the handler is
    /// unreachable.
    /// </summary>
    public GameObject ConnectingText;
    public GameObject buttonGroup;

    // Use this for initialization
    void Start()
    {
        // remove this object as unity only needs if on ios! 
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void signinGameCenter() {
        buttonGroup.SetActive(false);
        ConnectingText.SetActive(true);

        GameSparksManager.isGS = true;
        GameSparksManager.loginType = "Game Center";

        PlayerPrefs.SetString("previousLogin", GameSparksManager.loginType);

    }

}
