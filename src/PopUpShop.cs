/*
 * Pop-up that offers to open one of two shops, chosen by shouldGoto ("MoneyGoldShop" or
 * "MoneyShop"). When it opens during play, Start records that in preGameState, switches the game
 * state to Shop and freezes time. Confirm and Close set the state back to run, and OnDestroy
 * resumes time when the state is run and lastUI is "GameScene". Confirm then opens the chosen shop
 * 5 units lower on local z than this pop-up.
 */
using UnityEngine;

public class PopUpShop : MonoBehaviour
{
  public string shouldGoto;

  public string lastUI;

  public UILabel [] labels;

  public UILabel [] labels2;

  public UIManager.GameState preGameState;

  private void Start()
  {
    Debug.Log("popupshop gamestate:"+ UIManager.gameState);
    if(UIManager.gameState == UIManager.GameState.run) {
      preGameState = UIManager.gameState;
      UIManager.gameState = UIManager.GameState.Shop;
      Time.timeScale = 0f;
    }
    // All labels start hidden. Index 0 of both arrays belongs to MoneyGoldShop and index 1 to
    // MoneyShop, so each array needs two entries when either shop is chosen.
    for(int i = 0; i < labels.Length; i++) {
      labels[i].enabled = false;
    }
    for(int i = 0; i < labels2.Length; i++) {
      labels2[i].enabled = false;
    }
    if(shouldGoto.Equals("MoneyGoldShop")) {
      labels[0].enabled = true;
      labels2[0].enabled = true;
    }
    if(shouldGoto.Equals("MoneyShop")) {
      labels[1].enabled = true;
      labels2[1].enabled = true;
    }
    
    Debug.Log("popupshop pregamestate:"+ preGameState);
  }

  private void Update()
  {

  }

  private void OnDestroy() {
    if(UIManager.gameState == UIManager.GameState.run && lastUI.Equals("GameScene")) {
      Time.timeScale = 1f;
    }
  }

  private void ButtonMessage(GameObject obj) {
    switch(obj.name) {
      case "Confirm":
      Confirm();
      break;
      case "Cancel":
      case "Close":
      Close();
      break;
    }
  }

  private void Confirm() {
    // The position is read before the pop-up is destroyed; for example, a local z of 0 places the
    // next shop at -5.
    float localPosZ = transform.localPosition.z - 5f;
    NGUITools.Destroy(gameObject);
    UIManager.UIManagerScript.ShowBackGround(1, 0f);
    if(preGameState == UIManager.GameState.run) {
      UIManager.gameState = UIManager.GameState.run;
    }
    if(shouldGoto.Equals("MoneyShop")) {
      UIManager.UIManagerScript.ShowMoneyShop(localPosZ);
    }
    if(shouldGoto.Equals("MoneyGoldShop")) {
      UIManager.UIManagerScript.ShowMoneyGoldShop(lastUI, preGameState, localPosZ);
    }
  }

  private void Close() {
    Debug.Log("preGameState:" + preGameState);
    Debug.Log("lastUI:" + lastUI);
    Debug.Log("shouldGoto:" + shouldGoto);
    
    
    if(preGameState == UIManager.GameState.run) {
      UIManager.gameState = UIManager.GameState.run;
      UIManager.UIManagerScript.CloseBackGround();
      NGUITools.Destroy(gameObject);
    }else {
      NGUITools.Destroy(gameObject);
    }
    
  }
}
