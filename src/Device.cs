/*
 * Opens the custom login panel in place of the login buttons with the password field hidden, and
 * sets the shared login type to Device without saving it to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

public class Device : MonoBehaviour
{
    public GameObject ConnectingText;
    public GameObject buttonGroup;
    public GameObject CustomLoginPanel;
    public GameObject PasswordField;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void signinDevice()
    {
        buttonGroup.SetActive(false);
        GameSparksManager.loginType = "Device";
        CustomLoginPanel.SetActive(true);
        ConnectingText.SetActive(false);

        PasswordField.SetActive(false);

    }

}
