/*
 * Hides the assigned object when the cancel handler runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCancel: MonoBehaviour {
  public GameObject thingToDeactivate;

  public void cancelTapped() {
    thingToDeactivate.SetActive(false);
  }
}
