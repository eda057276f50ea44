/*
 * Turns a tapped menu object into a launcher for scene 5. A tap sets globals and starts the zoom.
 * After menuZoomTime, Update plays an explosion and a sound, frees the body, and spins and throws
 * it with a camera shake. On the next frame it marks the coins container and loads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IAPScript: MonoBehaviour {
  Vector3 push;
  Vector3 twist;
  Rigidbody rb;
  AudioSource audioSource;
  int soundNum;
  int soundNumPrev;
  AudioClip bounce1;
  AudioClip bounce2;
  AudioClip bounce3;
  AudioClip bounce4;
  AudioClip bounce5;
  AudioClip bounce6;
  float twistAmt;
  float touchStart;
  bool touched;
  bool startLoad;

  void Start() {
    rb = GetComponent < Rigidbody > ();
    startLoad = false;
    // Get reference to AudioSource component
    audioSource = GetComponent < AudioSource > ();
    // The push depends on the active scene and the body's start position; in any other scene a
    // body at (0, 1, 0) gets push (0, 0.25, 100).
    if (SceneManager.GetActiveScene().name == "cupwars") {
      push = new Vector3(rb.position.x + 30f, rb.position.y - 0.75f, rb.position.z + 30f);
    } else if (SceneManager.GetActiveScene().name == "stats") {
      push = new Vector3(rb.position.x, rb.position.y, rb.position.z + 100f);
    } else {
      push = new Vector3(rb.position.x, rb.position.y - 0.75f, rb.position.z + 100f);
    }
    bounce1 = (AudioClip) Resources.Load("Sounds/box1");
  }

  void Update() {
    // Set only at the end of a launch, so the load runs on the frame after the throw; clearing the
    // flag keeps it to once.
    if (startLoad) {
      startLoad = false;
      GlobalScript.containerSelected = "getCoins";
      PlayerPrefs.SetString("containerSelected", GlobalScript.containerSelected);
      Debug.Log("loading from iapscript");
      GlobalScript.LoadScene(5);
    }
    if (touched) {
      if (Time.time - touchStart > GlobalScript.menuZoomTime) {
        Destroy(Instantiate(Resources.Load("MenuSelectExplosion", typeof(GameObject)), transform.position, transform.rotation), 2f);
        audioSource.enabled = true;
        audioSource.clip = bounce1;
        audioSource.Play();
        GlobalScript.menuViewing = "";
        rb.isKinematic = false;
        // The integer Range excludes 200, so twistAmt lies in -99..99 and the same value goes on
        // all three axes.
        twistAmt = Random.Range(1, 200) - 100;
        twist = new Vector3(twistAmt, twistAmt, twistAmt);
        GlobalScript.mainCameraPos = GlobalScript.maincamera.transform.position;
        if (SceneManager.GetActiveScene().name == "cupwars") {
          StartCoroutine(GlobalScript.zoomShake(GlobalScript.shakeTime, GlobalScript.shakeMag));
        } else {
          StartCoroutine(GlobalScript.zoomShake(GlobalScript.shakeTime, GlobalScript.shakeMag * 20f));
        }
        rb.AddTorque(twist);
        // VelocityChange ignores mass, so the example push above adds (0, 1, 400) to the velocity
        // at once.
        rb.AddForce(push * 4f, ForceMode.VelocityChange);
        touched = false;
        startLoad = true;
      }
    }
  }

  void OnMouseDown() {
    startLoad = false;
    GlobalScript.playZoom();
    GlobalScript.comingFromScene = SceneManager.GetActiveScene().name;
    GlobalScript.touchedPos = rb.position;
    GlobalScript.menuViewing = "Flippable";
    touched = true;
    touchStart = Time.time;
  }
}
