// Stand-in for NGUI (not NGUI), the Unity add-on that the menus are built with: only the members
// that the scripts call, written from their calls.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of prefab under parent, with the prefab's local position, rotation and scale.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localRotation = prefab.transform.localRotation;
        go.transform.localScale = prefab.transform.localScale;
        return go;
    }

    /// <summary>Takes a game object out of its parent at once, then destroys it at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        if (obj is GameObject go && go)
        {
            go.transform.parent = null;
        }
        Object.Destroy(obj);
    }
}

public class UILabel : Behaviour
{
    public string text;
}

public class UISprite : Behaviour
{
    public string spriteName;
}

/// <summary>
/// Plays forward once enabled and disables itself at the end, sending callWhenFinished to
/// eventReceiver; Toggle turns it round and plays again. It counts unscaled time, so it ends
/// while the game is paused.
/// </summary>
public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float factor;
    int direction = 1;

    public void Toggle()
    {
        direction = -direction;
        enabled = true;
    }

    void Update()
    {
        factor += direction * Time.unscaledDeltaTime / duration;
        if (factor >= 1 || factor <= 0)
        {
            factor = direction > 0 ? 1 : 0;
            enabled = false;
            if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished);
            }
        }
    }
}

public class TweenPosition : UITweener
{
}
