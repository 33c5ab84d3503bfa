using UnityEngine;

/// <summary>
/// The player's saved data, read back from PlayerPrefs on first use.
/// </summary>
public class UserData
{
    static UserData instance;

    public PlayerAttribute player_attribute = new PlayerAttribute();

    public static UserData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UserData();
                instance.player_attribute.moveSpeed = PlayerPrefs.GetFloat("moveSpeed", instance.player_attribute.moveSpeed);
            }
            return instance;
        }
    }
}
