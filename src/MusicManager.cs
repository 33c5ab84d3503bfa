using UnityEngine;

/// <summary>
/// Marks the object whose AudioSource plays the sound effects; GameSetting sets its volume.
/// </summary>
public class MusicManager : MonoBehaviour
{
}
