using UnityEngine;

/// <summary>
/// Sits on the NGUI root and shows each screen under it; the statics carry the game's state
/// between the screens and the battle.
/// </summary>
public class UIManager : MonoBehaviour
{
    public enum GameState
    {
        menu,
        run,
        Shop,
    }

    public static UIManager UIManagerScript;
    public static GameState gameState;
    public static int gameModeVal = 1;
    public static GameObject SpecialEffect;
    public static GameObject[] Joystick = new GameObject[2];
    public static int ResurrectionNum = 1;
    public static float shieldProp;
    public static float speedProp;
    public static bool useSkill;

    public Camera uiCamera;
    public GameObject specialEffect;
    public GameObject gameMenu;
    public GameObject gameLevel;
    public GameObject gameSetting;
    public GameObject info;
    public GameObject moneyShop;
    public GameObject moneyGoldShop;
    public GameObject gameOver;
    public GameObject[] backGrounds;
    GameObject backGround;

    void Awake()
    {
        // No battle runs until the player's tank starts one.
        UIManagerScript = this;
        SpecialEffect = specialEffect;
        gameState = GameState.menu;
    }

    public static void SaveData()
    {
        GameData.Instance.WriteUserData();
    }

    GameObject Show(GameObject prefab, float z)
    {
        GameObject screen = NGUITools.AddChild(gameObject, prefab);
        Vector3 pos = screen.transform.localPosition;
        screen.transform.localPosition = new Vector3(pos.x, pos.y, z);
        return screen;
    }

    public void ShowGameMenu()
    {
        Show(gameMenu, 0f);
    }

    public void ShowGameLevel()
    {
        Show(gameLevel, 0f);
    }

    public void ShowGameSetting()
    {
        Show(gameSetting, 0f);
    }

    public void ShowInfo()
    {
        Show(info, 0f);
    }

    public void ShowMoneyShop(float z)
    {
        Show(moneyShop, z);
    }

    /// <summary>
    /// The gold shop is a placeholder screen with no script, so it has nothing to hand lastUI and
    /// preGameState to.
    /// </summary>
    public void ShowMoneyGoldShop(string lastUI, GameState preGameState, float z)
    {
        Show(moneyGoldShop, z);
    }

    public void ShowGameOver(float z)
    {
        Show(gameOver, z);
    }

    public void ShowBackGround(int index, float z)
    {
        backGround = Show(backGrounds[index], z);
    }

    public void CloseBackGround()
    {
        NGUITools.Destroy(backGround);
        backGround = null;
    }
}
