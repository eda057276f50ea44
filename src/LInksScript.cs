/*
 * Launches a tapped logo like the other flippable menu objects, then loads a scene picked by the
 * object's name: one group of logo names leads to scene 6, another to scene 7.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LInksScript: MonoBehaviour {
  Vector3 push;
  Vector3 twist;
  Rigidbody rb;
  AudioSource audioSource;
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
  bool loading;

  void Start() {
    rb = GetComponent < Rigidbody > ();
    // Get reference to AudioSource component
    audioSource = GetComponent < AudioSource > ();
    push = new Vector3(rb.position.x, rb.position.y - 0.75f, rb.position.z + 100f);
    bounce1 = (AudioClip) Resources.Load("Sounds/box1");
  }

  void Update() {
    // startLoad is never cleared, so this block runs every frame after the throw; the loading flag
    // limits each scene load to one call, and names outside both groups never load.
    if (startLoad) {
      PlayerPrefs.SetString("containerSelected", GlobalScript.containerSelected);
      GlobalScript.containerSelected = name;
      if (name == "LogoSelraTia" || name == "LogoSelraTiaRight" || name == "LogoSelraTiaLeft") {
        if (!loading) {
          loading = true;
          GlobalScript.LoadScene(6);
        }
      }
      if (name == "LogoLU" || name == "LogoLURight" || name == "LogoLULeft") {
        if (!loading) {
          loading = true;
          GlobalScript.LoadScene(7);
        }
      }
    }
    if (touched) {
      if (Time.time - touchStart > GlobalScript.menuZoomTime) {
        Destroy(Instantiate(Resources.Load("MenuSelectExplosion", typeof(GameObject)), transform.position, transform.rotation), 2f);
        audioSource.enabled = true;
        audioSource.clip = bounce1;
        audioSource.Play();
        GlobalScript.menuViewing = "";
        rb.isKinematic = false;
        // Gives a twist of -99..99 on every axis, and the camera shake is twenty times the base
        // magnitude.
        twistAmt = Random.Range(1, 200) - 100;
        twist = new Vector3(twistAmt, twistAmt, twistAmt);
        GlobalScript.mainCameraPos = GlobalScript.maincamera.transform.position;
        StartCoroutine(GlobalScript.zoomShake(GlobalScript.shakeTime, GlobalScript.shakeMag * 20f));
        rb.AddTorque(twist);
        rb.AddForce(push * 4f, ForceMode.VelocityChange);
        touched = false;
        startLoad = true;
      }
    }
  }

  /// <summary>
  /// A fresh tap clears startLoad and restarts the zoom timer; the throw happens in Update once
  /// menuZoomTime has elapsed.
  /// </summary>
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
