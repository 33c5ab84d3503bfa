using UnityEngine;

/// <summary>
/// The hit flash: the renderer blinks off for a moment.
/// </summary>
public class MaterialFlash : MonoBehaviour
{
    public void Flash()
    {
        GetComponent<MeshRenderer>().enabled = false;
        Invoke("FlashEnd", 0.1f);
    }

    void FlashEnd()
    {
        GetComponent<MeshRenderer>().enabled = true;
    }
}
