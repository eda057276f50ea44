using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Counts five seconds from the first frame this screen is active, then quits the app.
/// </summary>
public class Leaving : MonoBehaviour
{
    public int exitMessagePhase = 1;
    public float startTime;

    // Use this for initialization
    void Start ()
    {
        startTime = Time.time;
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Time.time is game time, so the countdown runs from Start rather than from app launch.
        if ((Time.time - startTime) > 5)
        {
            Application.Quit();
        }
    }
}
