using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class GooglePlus : MonoBehaviour
{
    public GameObject ConnectingText;
    public GameObject buttonGroup;

    /// <summary>
    /// Only updates the UI and flags the login type; this method sends no sign-in request itself.
    /// </summary>
    public void signinGoogle()
    {
        buttonGroup.SetActive(false);
        ConnectingText.SetActive(true);
        GameSparksManager.isGS = true;
        GameSparksManager.loginType = "Google";
        // Persisted so the chosen login type survives restarts.
        PlayerPrefs.SetString("previousLogin", GameSparksManager.loginType);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
