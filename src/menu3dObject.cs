/*
 * Keeps a menu object bouncing. Every six seconds Update kicks the body with a random force and
 * torque, spawns sparks and shakes the canvas wrapper. If the body leaves a fixed local box, it is
 * put back at its start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu3dObject: MonoBehaviour {
  Vector3 mainCameraPos;
  Vector3 startPos;
  static Vector3 startWrapperPos;
  Vector3 push;
  Vector3 twist;
  Rigidbody rb;
  public static GameObject maincamera;
  public static GameObject staticCanvasWrapper;
  public GameObject CanvasWrapper;
  float wTime = 0;
  float px;
  float py;
  float pz;
  float rng;
  float dt;

  void Start() {
    staticCanvasWrapper = CanvasWrapper;
    rb = GetComponent < Rigidbody > ();
    maincamera = GameObject.Find("Main Camera");
    mainCameraPos = maincamera.transform.position;
    // Backdating the timer by 5.5 s makes the first kick come about half a second after Start.
    wTime = Time.time - 5.5f;
    startPos = this.transform.localPosition;
    startWrapperPos = CanvasWrapper.transform.localPosition;
    rng = 300f;
  }

  void Update() {
    dt = Time.time - wTime;
    if (dt > 6f) {
      px = Random.Range(-rng, rng);
      py = Random.Range(0, rng);
      pz = Random.Range(-rng, rng);
      Destroy(Instantiate(Resources.Load("SparksMenu", typeof(GameObject)), transform.position, transform.rotation), 1f);
      StartCoroutine(ShakeCanvas(GlobalScript.shakeTime * 5f, GlobalScript.shakeMag * 5f));
      // Halving px and doubling the push gives a velocity change of up to ±300 in x, 0..600 in y
      // and ±600 in z.
      push = new Vector3(px / 2f, py, pz);
      rb.AddForceAtPosition(push * 2f, transform.position, ForceMode.VelocityChange);
      twist = new Vector3(Random.Range(1f, 200f) - 100f, Random.Range(1f, 200f) - 100f, Random.Range(1f, 200f) - 100f);
      rb.AddTorque(twist * 4f);
      wTime = Time.time;
    }
    // Below local y 72 or outside x -42..0, the body is moved back to its start position.
    if (this.rb.transform.localPosition.y < 72f || this.rb.transform.localPosition.x < -42f || this.rb.transform.localPosition.x > 0f) {
      rb.isKinematic = true;
      this.rb.transform.localPosition = startPos;
      rb.isKinematic = false;
    }
  }

  /// <summary>
  /// Uses the static wrapper and start position, so it shakes the wrapper stored by the last
  /// started instance; magnitude 1 becomes offsets of up to ±50 in x and y, restored when done.
  /// </summary>
  public static IEnumerator ShakeCanvas(float duration, float magnitude) {
    magnitude = magnitude * 50f;
    var elapsed = 0.0f;
    while (elapsed < duration) {
      float x = Random.Range(-1f, 1f) * magnitude;
      float y = Random.Range(-1f, 1f) * magnitude;
      staticCanvasWrapper.transform.localPosition = new Vector3(startWrapperPos.x + x, startWrapperPos.y + y, startWrapperPos.z);
      elapsed += Time.deltaTime;
      yield return null;
    }
    staticCanvasWrapper.transform.localPosition = startWrapperPos;
  }
}
