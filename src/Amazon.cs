/*
 * Handles the Amazon sign-in button by swapping the button group for the connecting text and
 * marking the GameSparks login as Amazon in GameSparksManager's shared static fields.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

public class Amazon : MonoBehaviour
{
    public GameObject ConnectingText;
    public GameObject buttonGroup;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void signinAmazon()
    {
        buttonGroup.SetActive(false);
        ConnectingText.SetActive(true);

        GameSparksManager.isGS = true;
        GameSparksManager.loginType = "Amazon";

        // Saved under previousLogin so later sessions can read it.
        PlayerPrefs.SetString("previousLogin", GameSparksManager.loginType);
    }
}
