/*
 * Opens the custom login panel in place of the login buttons and sets the shared login type to
 * Custom, without saving it to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

public class Custom : MonoBehaviour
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

    public void signinCustom() {
        buttonGroup.SetActive(false);
        GameSparksManager.loginType = "Custom";
        CustomLoginPanel.SetActive(true);
        ConnectingText.SetActive(false);

        // Shown here; the device sign-in opens the same panel with this field hidden.
        PasswordField.SetActive(true);
    }

}
