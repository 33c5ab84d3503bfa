using UnityEngine;

/// <summary>
/// A muzzle's flash; its owner switches fireRender on while it fires.
/// </summary>
public class MuzzleFlashAnimate : MonoBehaviour
{
    public MeshRenderer fireRender;
}
