using UnityEngine;

/// <summary>
/// An enemy: it is in NPCManager while it is enabled, and goes back to the pool when its blood
/// runs out.
/// </summary>
public class NPC : MonoBehaviour
{
    public int index;
    public int maxBlood = 100;
    public int blood;

    void OnEnable()
    {
        blood = maxBlood;
        index = NPCManager.AddSceneNpc(this);
    }

    void OnDisable()
    {
        NPCManager.RemoveSceneNpc(index);
    }

    public void ApplyPlayDamage(int damage)
    {
        blood -= damage;
        if (blood <= 0)
        {
            // Going back to the pool disables it, which takes it out of NPCManager.
            ObjectBuffer.DestroyBufferObject(gameObject);
        }
    }
}
