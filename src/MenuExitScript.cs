/*
 * Makes a menu object into an exit button. A tap starts a timer, and after menuZoomTime Update
 * plays an explosion and a tap sound, frees the body, spins it about the vertical axis, throws it
 * and shakes the camera. When the body falls below y -10, or five seconds pass while touched is
 * still set, the exit message is spawned once and the object destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuExitScript: MonoBehaviour {
  Vector3 push;
  Vector3 twist;
  Rigidbody rb;
  AudioClip bounce1;
  AudioClip bounce2;
  AudioClip bounce3;
  AudioClip bounce4;
  AudioClip bounce5;
  AudioClip bounce6;
  AudioSource audioSource;
  int soundNum;
  int soundNumPrev;
  float twistAmt;
  float touchStart;
  float selectedStart;
  bool touched;
  bool loading;

  void Start() {
    rb = GetComponent < Rigidbody > ();
    push = new Vector3(rb.position.x, rb.position.y - 0.75f, rb.position.z + 100f);
    // Get reference to AudioSource component
    audioSource = GetComponent < AudioSource > ();
  }

  void Update() {
    if (rb.position.y < -10.0 || ((Time.time - selectedStart > 5) && touched)) {
      // The global and local flags give a single exit message and skip it when a load or exit is
      // already underway.
      if (!GlobalScript.loading && !GlobalScript.leaving && !loading) {
        loading = true;
        rb.isKinematic = true;
        GlobalScript.leaving = true;
        GlobalScript.SpawnExitMessage();
        Destroy(this.gameObject);
      }
    }
    if (touched) {
      if (Time.time - touchStart > GlobalScript.menuZoomTime) {
        Destroy(Instantiate(Resources.Load("MenuSelectExplosion", typeof(GameObject)), transform.position, transform.rotation), 2f);
        audioSource.enabled = true;
        // Range(1, 3) gives 1 or 2; up to two rerolls try to avoid repeating the last sound, so a
        // repeat is still possible.
        soundNum = Random.Range(1, 3);
        audioSource.clip = bounce1;
        if (soundNumPrev == soundNum) {
          soundNum = Random.Range(1, 3);
          if (soundNumPrev == soundNum) {
            soundNum = Random.Range(1, 3);
          }
        }
        if (soundNum == 1) {
          bounce1 = (AudioClip) Resources.Load("Sounds/tap1");
          audioSource.clip = bounce1;
        }
        if (soundNum == 2) {
          bounce2 = (AudioClip) Resources.Load("Sounds/tap2");
          audioSource.clip = bounce2;
        }
        if (soundNum == 3) {
          bounce3 = (AudioClip) Resources.Load("Sounds/tap3");
          audioSource.clip = bounce3;
        }
        Debug.Log("soundNum : " + soundNum);
        soundNumPrev = soundNum;
        audioSource.Play();
        GlobalScript.menuViewing = "";
        rb.isKinematic = false;
        twistAmt = Random.Range(1, 200) - 100;
        twist = new Vector3(0, twistAmt, 0);
        GlobalScript.mainCameraPos = GlobalScript.maincamera.transform.position;
        StartCoroutine(GlobalScript.Shake(GlobalScript.shakeTime * 1f, GlobalScript.shakeMag * 1f));
        rb.AddTorque(twist);
        // The push is applied unscaled here, together with a plain camera shake rather than the
        // zoom shake.
        rb.AddForce(push, ForceMode.VelocityChange);
        touched = false;
      }
    }
  }

  /// <summary>
  /// Records both the tap and the selection time; the timed exit in Update compares against
  /// selectedStart.
  /// </summary>
  void OnMouseDown() {
    selectedStart = Time.time;
    GlobalScript.comingFromScene = SceneManager.GetActiveScene().name;
    GlobalScript.touchedPos = rb.position;
    GlobalScript.menuViewing = "Flippable";
    touched = true;
    touchStart = Time.time;
  }
}
