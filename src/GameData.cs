using UnityEngine;

public class GameData
{
    public static readonly GameData Instance = new GameData();

    /// <summary>
    /// Saves UserData with PlayerPrefs.
    /// </summary>
    public void WriteUserData()
    {
        PlayerPrefs.SetFloat("moveSpeed", UserData.Instance.player_attribute.moveSpeed);
    }
}
