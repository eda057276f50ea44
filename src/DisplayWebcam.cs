/*
 * Chooses a camera at startup and streams its live image onto this object's material; Update does
 * nothing.
 */
using UnityEngine;

public class DisplayWebcam: MonoBehaviour {
  void Start() {
    Debug.Log("DisplayWebcam Initialize");
    WebCamDevice[] devices = WebCamTexture.devices;
    string deviceName = "";
    if (devices.Length > 0)
      deviceName = devices[0].name;
    for (int i = 0; i < devices.Length; i++) {
      Debug.Log("Device:" + devices[i].name + "IS FRONT FACING:" + devices[i].isFrontFacing);
      // With several back-facing cameras the last one listed wins; the first device is kept only
      // if every device faces front.
      if (!devices[i].isFrontFacing)
      {
        deviceName = devices[i].name;
      }
    }
    WebCamTexture newCamTexture = new WebCamTexture(deviceName, 10000, 10000, 30);
    newCamTexture.Play();
    GetComponent<Renderer>().material.mainTexture = newCamTexture;
  }

  void Update() {
  }
}
