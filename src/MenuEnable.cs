/*
 * Shows the assigned object when the enable handler runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuEnable: MonoBehaviour {
  public GameObject thingToActivate;

  public void enableTapped() {
    thingToActivate.SetActive(true);
  }
}
