using UnityEngine;
using UnityEngine.SceneManagement;

public class InstantiateObject: MonoBehaviour {
  Rigidbody rb;

  void Start() {
    rb = GetComponent < Rigidbody > ();
    // The spin is -79 to 79 around Y because the int range excludes 160.
    rb.AddTorque(0, Random.Range(1, 160) - 80, 0);
    // The object's tag becomes the chosen container and is saved for the next scene.
    GlobalScript.containerSelected = tag;
    PlayerPrefs.SetString("containerSelected", GlobalScript.containerSelected);
    choosePlace(tag);
  }

  /// <summary>
  /// The container's place in the object list picks its leaderboards, its in-a-row streak and the
  /// stats screen's board; the cereal box's boards are the Dog Treat's.
  /// </summary>
  public static void choosePlace(string container) {
    string board = (container == "CerealBox" ? "DogTreats" : container) + "Flips";
    MenuSimple.objectSelected = System.Array.FindIndex(GameSparksManager.leaderboardNames, name => name.Equals(board, System.StringComparison.OrdinalIgnoreCase));
    PlayerPrefs.SetInt("containerSelectedPos", MenuSimple.objectSelected);
    GameSparksManager.iarlb = "iar" + GameSparksManager.leaderboardNames[MenuSimple.objectSelected].Replace("Flips", "");
    GameSparksManager.lbNum = MenuSimple.objectSelected;
  }
}
