/*
 * Shop panel that freezes time while it exists and sets the time scale back to 1 when destroyed,
 * whatever state the game is in. A click on Close returns to the level screen with background 1.
 */
using UnityEngine;

public class LevelShop : MonoBehaviour {
  public int money_gold_id = 1;

  private void Start() {
    Time.timeScale = 0f;
  }

  private void Update() {

  }

  private void ButtonMessage(GameObject obj) {
    switch (obj.name) {
      case "Close":
      Close();
      break;
      case "Confirm":
      Confirm();
      break;
    }
  }

  private void OnDestroy() {
    Time.timeScale = 1f;
  }

  public void Confirm() {
  }

  public void Close() {
    UIManager.UIManagerScript.CloseBackGround();
    UIManager.UIManagerScript.ShowBackGround(1, 0f);
    UIManager.UIManagerScript.ShowGameLevel();
    NGUITools.Destroy(gameObject);
  }
}
