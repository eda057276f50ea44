/*
 * Button handlers that load the game or menu scene by name, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript: MonoBehaviour {
  public void PlayGame() {
    SceneManager.LoadScene("cupwars");
  }

  public void QuitGame() {
    Application.Quit();
  }

  public void BackToMenu() {
    SceneManager.LoadScene("menu");
  }
}
