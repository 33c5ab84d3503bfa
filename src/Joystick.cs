using UnityEngine;

/// <summary>
/// A touch pad: while the mouse button is held, position is the mouse's offset from the pad's
/// centre over half its width, at most 1 long; it is zero when released.
/// </summary>
public class Joystick : MonoBehaviour
{
    public Vector2 position;

    void Update()
    {
        if (!Input.GetMouseButton(0))
        {
            position = Vector2.zero;
            return;
        }
        Rect pad = GetComponent<GUITexture>().pixelInset;
        position = ((Vector2)Input.mousePosition - pad.center) / (pad.width * 0.5f);
        if (position.magnitude > 1)
        {
            position = position.normalized;
        }
    }
}
