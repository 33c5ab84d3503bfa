using UnityEngine;

public static class UtilsGame
{
    /// <summary>
    /// Gives the object a fresh AI of the model's class; an AI left on a pooled object by an earlier
    /// call goes first, so its end time and portal start clean.
    /// </summary>
    public static void AddAI(GameObject go, Model model)
    {
        BaseAI old = go.GetComponent<BaseAI>();
        if (old != null)
        {
            Object.DestroyImmediate(old);
        }
        switch (model)
        {
            case Model.Ghost20:
                go.AddComponent<GhostAI>();
                break;
            case Model.FireTower:
                go.AddComponent<FireSteamAI>();
                break;
            case Model.BlackHole:
                go.AddComponent<BlackHoleAI>();
                break;
        }
    }

    public static void ChangeSprite(this UISprite sprite, string spriteName)
    {
        sprite.spriteName = spriteName;
    }
}
