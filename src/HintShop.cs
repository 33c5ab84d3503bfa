/*
 * Pauses the game and shows a confirm pop-up whose label names the money prop found for prop_name.
 * Clicks are routed by the clicked object's name, and Cancel destroys the pop-up. OnDestroy
 * resumes time only when the game state is run and the previous UI was the game scene.
 */
using UnityEngine;
using System;

public class HintShop : MonoBehaviour {
  public string prop_name;

  public string lastUI;

  public UIManager.GameState preGameState;

  /// <summary>
  /// Start swaps every "##" in this text for the prop's name.
  /// </summary>
  private string tip = "## is not enough!\nJust pay $1 can buy 4 ##";
  private void Start() {
    // A zero time scale freezes time-scaled updates while the pop-up is open.
    Time.timeScale = 0f;
    
    MoneyProp money_prop = MoneyPropConfig.Instance.getMoneyPropByPropName(prop_name);
    GameObject confirm_label =  transform.Find("Camera").Find("Anchor").Find("ConfirmPanel").Find("Label").gameObject;
    
    confirm_label.GetComponent<UILabel>().text = tip.Replace("##", money_prop.name);
  }

  private void Update() {

  }

  private void ButtonMessage(GameObject obj) {
    switch (obj.name) {
      case "Confirm":
      Confirm();
      break;
      case "Cancel":
      Cancel();
      break;
    }
  }

  private void Confirm() {
    MoneyProp money_prop = MoneyPropConfig.Instance.getMoneyPropByPropName(prop_name);
    MoneyGold money_gold = MoneyGoldConfig.Instance.getMoneyGoldByItemId(money_prop.prop_id);

  }

  public void Close() {
    NGUITools.Destroy(gameObject);
  }

  private void Cancel() {
    NGUITools.Destroy(gameObject);
  }

  private void OnDestroy() {
    if(UIManager.gameState == UIManager.GameState.run && lastUI.Equals("GameScene")) {
      Time.timeScale = 1f;
    }
  }
}
