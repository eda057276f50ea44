using UnityEngine;
using UnityEngine.SceneManagement;

public class firstLoadingScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        int whichScene = 0;
        
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 30;

        whichScene = PlayerPrefs.GetInt("whichScene", 0);
        // Saved scene is used once; -1 makes the next launch fall back to the default.
        PlayerPrefs.SetInt("whichScene", -1);
        // Zero or negative, including no saved value, loads scene 2.
        if (whichScene <= 0) {
            whichScene = 2;
        }
        SceneManager.LoadSceneAsync(whichScene);
    }

    // Update is called once per frame
    void Update()
    {        
    }
}
