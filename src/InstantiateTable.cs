/*
 * Starts this table spinning with a random yaw torque of -79..79 and saves its tag as the selected
 * room.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InstantiateTable: MonoBehaviour {
  Rigidbody rb;

  void Start() {
    Debug.Log("adding torque to table");
    rb = GetComponent < Rigidbody > ();
    rb.AddTorque(0, Random.Range(1, 160) - 80, 0);
    GlobalScript.roomSelected = tag;
    PlayerPrefs.SetString("roomSelected", GlobalScript.roomSelected);
  }
}
