/*
 * Revive prompt: a click stores the button name and toggles the tweens, and AnimateFinished then
 * acts on that name. Continue spends one resurrection to resume play with a full shield; with none
 * left, it only shows background 0. Return opens game over. Further clicks are ignored until
 * AnimateFinished clears the flag.
 */
using UnityEngine;

public class Resurrection : MonoBehaviour {
  
  public UITweener [] tweenTrans;

  bool isClickButton = false;

  public UILabel ResurrectionNum;

  public UISprite ResurrectionIco;

  string buttonName = string.Empty;

  private void Start() {
    // With currentTank 0, the sprite name is "UI_Shop_Prop_Tank01_Resurrection".
    ResurrectionIco.ChangeSprite("UI_Shop_Prop_Tank0"+(PlayerManager.currentTank+1)+"_Resurrection");
    ResurrectionNum.text = "X "+ UIManager.ResurrectionNum.ToString();
  }

  private void PlayAnimate() {
    isClickButton = true;
    for(int i = 0;i < tweenTrans.Length;i++) {
      tweenTrans[i].Toggle();
    }
  }

  private void AnimateFinished() {
    switch(buttonName) {
      case "Continue":
      if(UIManager.ResurrectionNum > 0) {
        UIManager.ResurrectionNum--;
        UIManager.shieldProp = 1.0f;
        PlayerManager.playerState = PlayerManager.PlayerState.Resurrection;
        UIManager.gameState = UIManager.GameState.run;
        UIManager.useSkill = true;
        Time.timeScale = 1.0f;
      }else {
        UIManager.UIManagerScript.ShowBackGround(0, 0f);
      }
      NGUITools.Destroy(gameObject);
      break;
      case "Return":
      UIManager.UIManagerScript.ShowGameOver(-1f);
      NGUITools.Destroy(gameObject);
      break;
    }
    buttonName = string.Empty;
    isClickButton = false;
  }

  private void ButtonMessage(GameObject obj) {
    if(isClickButton) {
      return;
    }
    buttonName = obj.name;
    PlayAnimate();
  }
}
