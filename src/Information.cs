/*
 * The first click destroys this panel and shows background 0 and the game menu; later clicks do
 * nothing.
 */
using UnityEngine;

public class Information : MonoBehaviour {
  
  bool isClickButton = true;

  private void ButtonMessage() {
    if(!isClickButton) {
      return;
    }

    isClickButton = false;
    NGUITools.Destroy(gameObject);
    UIManager.UIManagerScript.ShowBackGround(0, 0f);
    UIManager.UIManagerScript.ShowGameMenu();
  }
}
