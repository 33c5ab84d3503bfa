using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enemies in play, each under the index it got when it entered.
/// </summary>
public static class NPCManager
{
    public static int currentWaveNum;
    public static bool stopSentRay;

    static Dictionary<int, NPC> sceneNpc = new Dictionary<int, NPC>();
    static int nextIndex;

    public static int AddSceneNpc(NPC npc)
    {
        sceneNpc[++nextIndex] = npc;
        return nextIndex;
    }

    /// <summary>
    /// A new list each call, so callers may remove enemies while they walk it.
    /// </summary>
    public static List<GameObject> GetInSceneNpc()
    {
        List<GameObject> npcs = new List<GameObject>();
        foreach (NPC npc in sceneNpc.Values)
        {
            npcs.Add(npc.gameObject);
        }
        return npcs;
    }

    /// <summary>
    /// Null once the enemy has left play.
    /// </summary>
    public static NPC GetNpc(int index)
    {
        NPC npc;
        sceneNpc.TryGetValue(index, out npc);
        return npc;
    }

    public static void RemoveSceneNpc(int index)
    {
        sceneNpc.Remove(index);
    }
}
