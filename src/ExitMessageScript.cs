/*
 * Runs a timed two-step exit: three seconds after Start the body is handed to physics so it can
 * fall, and one second later the application quits and the object is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitMessageScript: MonoBehaviour {
  public float startTime;
  public int exitMessagePhase = 1;
  public Rigidbody exitMessagerb;
  AudioClip fail1;
  AudioClip fail2;
  AudioClip fail3;
  AudioClip fail4;
  AudioClip fail5;
  AudioClip fail6;
  int soundNum;
  int soundNumPrev;
  int soundNum2;
  int soundNumPrev2;

  void Start() {
    startTime = Time.time;
    exitMessagerb = GetComponent < Rigidbody > ();
    Debug.Log(" in start");
  }

  void Update() {
    if (exitMessagePhase == 1)
      if (Time.time - startTime > 3.0) {
        exitMessagePhase = 2;
        // Resetting the clock stops the phase 2 check later in this frame from firing until
        // another second passes.
        startTime = Time.time;
        exitMessagerb.isKinematic = false;
      }
    if (exitMessagePhase == 2)
      if (Time.time - startTime > 1.0) {
        exitMessagePhase = 0;
        Application.Quit();
        Destroy(this.gameObject);
      }
  }
}
