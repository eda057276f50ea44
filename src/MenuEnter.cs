/*
 * Animates a menu element into place. Start moves it to one of several fixed x/y points, keeping
 * z, and gives it a random rotation. Update then eases it back to its placed position and
 * rotation. The element named tapGetCoins then waits two seconds, flies spinning and shrinking
 * into the GetCoins object, and deactivates.
 */
using UnityEngine;

public class MenuEnter: MonoBehaviour {
  Vector3 origPos;
  Quaternion origRot;
  Vector3 startPos;
  int cardinal;
  int section;
  int rx;
  int ry;
  int rz;
  float x;
  float y;
  float exitTime;
  bool updateEnabled = true;
  GameObject getCoins;

  void Start() {
    origPos = this.transform.position;
    origRot = this.transform.rotation;
    getCoins = GameObject.Find("GetCoins");
    // Integer Range excludes its upper bound, so cardinal is 1..4 and section 1..3; for example,
    // cardinal 3 with section 2 starts the element at x -1.315, y 0.
    cardinal = Random.Range(1, 5);
    section = Random.Range(1, 4);
    rx = Random.Range(1, 180);
    ry = Random.Range(1, 180);
    rz = Random.Range(1, 180);
    switch (cardinal) {
    case 1:
      if (section == 1) {
        x = -1.315f;
        y = 2.68f;
      }
      if (section == 2) {
        x = 0f;
        y = 2.68f;
      }
      if (section == 3) {
        x = 11.315f;
        y = 2.68f;
      }
      break;
    case 2:
      if (section == 1) {
        x = -1.315f;
        y = 1.15f;
      }
      if (section == 2) {
        x = 0f;
        y = 1.15f;
      }
      if (section == 3) {
        x = 11.315f;
        y = 1.15f;
      }
      break;
    case 3:
      if (section == 1) {
        x = -1.315f;
        y = 1.15f;
      }
      if (section == 2) {
        x = -1.315f;
        y = 0f;
      }
      if (section == 3) {
        x = -1.315f;
        y = 2.68f;
      }
      break;
    case 4:
      if (section == 1) {
        x = 11.315f;
        y = 1.15f;
      }
      if (section == 2) {
        x = 11.315f;
        y = 0f;
      }
      if (section == 3) {
        x = 11.315f;
        y = 2.68f;
      }
      break;
    }
    this.transform.position = new Vector3(x, y, this.transform.position.z);
    startPos = this.transform.position;
    this.transform.rotation = new Quaternion(rx, ry, rz, 0f);
  }

  void Update() {
    if (updateEnabled) {
      if (this.enabled) {
        // tapGetCoins stops easing once within one unit, earlier than other elements, so its
        // two-second wait begins sooner.
        if (Vector3.Distance(this.transform.position, origPos) < 1f && this.name == "tapGetCoins") {
          exitTime = Time.time;
          updateEnabled = false;
        }
      }
      if (this.enabled && Vector3.Distance(this.transform.position, origPos) > 0.001) {
        this.transform.position = Vector3.Lerp(this.transform.position, origPos, 5f * Time.deltaTime);
        this.transform.rotation = Quaternion.Lerp(this.transform.rotation, origRot, Time.deltaTime * 5f);
      } else {
        exitTime = Time.time;
        updateEnabled = false;
      }
    } else {
      if (exitTime > 0) {
        if (Time.time - exitTime > 2f && this.name == "tapGetCoins") {
          if (this.getCoins != null) {
            // Each frame moves 6 * deltaTime of the way to GetCoins, shrinks by the same factor
            // and adds 20 degrees on every axis; the element deactivates once within 0.1 of the
            // target.
            this.transform.position = Vector3.Lerp(this.transform.position, getCoins.transform.position, 6f * Time.deltaTime);
            this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x + 20f, this.transform.eulerAngles.y + 20f, this.transform.eulerAngles.z + 20f);
            this.transform.localScale = Vector3.Lerp(this.transform.localScale, new Vector3(0f, 0f, 0f), 6f * Time.deltaTime);
            if (Vector3.Distance(this.transform.position, getCoins.transform.position) < 0.1) {
              this.gameObject.SetActive(false);
            }
          }
        }
      }
    }
  }
}
