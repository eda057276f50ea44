/*
 * Handles the main menu's buttons. FlipIt only raises a flag. Update then glides the object and
 * table images toward the FlipIt button while growing them, and once the two images meet it shows
 * a wait overlay, saves the selections and loads the game scene. GetCoins and Stats show the same
 * overlay and load their own scenes. The loaders share the loading flag, so only the first one
 * tapped starts a load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButtons: MonoBehaviour {
  public bool loading;
  public bool playGame;
  public bool moveButtons;
  public int oldTable;
  public int oldObject;
  GameObject pleaseWait;
  public GameObject thisCanvas;

  // Use this for initialization
  void Start() {
  }

  // Update is called once per frame
  void Update() {
    if (moveButtons) {
      // The stop test measures the gap between the two images, not to the button; with a factor of
      // 4 * deltaTime at 60 fps each image covers about 6.7% of its remaining distance per frame.
      if (Vector3.Distance(MenuSimple.objImage.transform.position, MenuSimple.tblImage.transform.position) > 0.1) {
        MenuSimple.objImage.transform.position = Vector3.Lerp(MenuSimple.objImage.transform.position,
          MenuSimple.FlipIt.transform.position, 4f * Time.deltaTime);
        MenuSimple.tblImage.transform.position = Vector3.Lerp(MenuSimple.tblImage.transform.position,
          MenuSimple.FlipIt.transform.position, 4f * Time.deltaTime);
        MenuSimple.objImage.transform.localScale = Vector3.Lerp(MenuSimple.objImage.transform.localScale,
          new Vector3(2f, 2f, 2f), 4f * Time.deltaTime);
        MenuSimple.tblImage.transform.localScale = Vector3.Lerp(MenuSimple.tblImage.transform.localScale,
          new Vector3(2f, 2f, 2f), 4f * Time.deltaTime);
      } else {
        // playGame stays set, so without the loading guard the block below would repeat every
        // frame.
        playGame = true;
      }
    }
    if (playGame && !loading) {
      loading = true;
      // Created at the origin, then parented and reset to local origin and unit scale so it sits
      // centered in the canvas.
      pleaseWait = Instantiate(Resources.Load("PleaseWait", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
      pleaseWait.transform.parent = thisCanvas.transform;
      pleaseWait.transform.localPosition = new Vector3(0f, 0f, 0f);
      pleaseWait.transform.localScale = new Vector3(1f, 1f, 1f);
      Debug.Log("FLIPIT - CUPWARS STARTING - GlobalScript.containerSelected = " + GlobalScript.containerSelected +
        " - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
      Debug.Log("FLIPIT - CUPWARS STARTING - GlobalScript.roomSelected = " + GlobalScript.roomSelected +
        " - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
      // Hands the selected object index to GameSparksManager and saves both selections before the
      // scene changes.
      GameSparksManager.objectSelected = MenuSimple.objectSelected;
      PlayerPrefs.SetString("containerSelected", GlobalScript.containerSelected);
      PlayerPrefs.SetString("roomSelected", GlobalScript.roomSelected);
      // A table named cupwarsAR loads scene 10; any other table loads scene 3.
      if (MenuSimple.tableNames[MenuSimple.tableSelected] == "cupwarsAR") {
        GlobalScript.LoadScene(10);
      } else {
        GlobalScript.LoadScene(3);
      }
    }
  }

  public void GetCoins() {
    Debug.Log("FLIPIT - getcoins loading = " + loading);
    if (!loading) {
      loading = true;
      pleaseWait = Instantiate(Resources.Load("PleaseWait", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
      pleaseWait.transform.parent = thisCanvas.transform;
      pleaseWait.transform.localPosition = new Vector3(0f, 0f, 0f);
      pleaseWait.transform.localScale = new Vector3(1f, 1f, 1f);
      GlobalScript.LoadScene(5);
    }
  }

  public void storyMode() {
    MenuSimple.selStory.SetActive(true);
  }

  public void Stats() {
    if (!loading) {
      loading = true;
      pleaseWait = Instantiate(Resources.Load("PleaseWait", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
      pleaseWait.transform.parent = thisCanvas.transform;
      pleaseWait.transform.localPosition = new Vector3(0f, 0f, 0f);
      pleaseWait.transform.localScale = new Vector3(1f, 1f, 1f);
      GlobalScript.LoadScene(4);
    }
  }

  public void FlipIt() {
    moveButtons = true;
  }

  public void Leaving() {
    // Checks loading but never sets it, so it does not block later loads.
    if (!loading) {
      pleaseWait = Instantiate(Resources.Load("PleaseWait", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
      pleaseWait.transform.parent = thisCanvas.transform;
      pleaseWait.transform.localPosition = new Vector3(0f, 0f, 0f);
      pleaseWait.transform.localScale = new Vector3(1f, 1f, 1f);
      GlobalScript.SpawnExitMessage();
    }
  }

  public static void refreshTable() {
  }

  public static void refreshObject() {
  }
}
