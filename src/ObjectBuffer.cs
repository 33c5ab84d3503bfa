/*
 * Pools game objects by prefab id. InstantiateObject reuses the most recently returned copy for an
 * id, or else instantiates the prefab and records its id; DestroyBufferObject deactivates a copy
 * and files it back under that id. Awake must run first, since both use the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool: prefabs are indexed by the ids the scripts pass, and copies that went back wait
/// inactive to be used again.
/// </summary>
public class ObjectBuffer : MonoBehaviour
{
    public GameObject[] prefabs;

    static ObjectBuffer instance;
    Dictionary<int, List<GameObject>> pool = new Dictionary<int, List<GameObject>>();
    Dictionary<GameObject, int> ids = new Dictionary<GameObject, int>();

    void Awake()
    {
        instance = this;
    }

    public static GameObject InstantiateObject(int id, Vector3 position, Quaternion rotation, bool active = true)
    {
        List<GameObject> free;
        GameObject go;
        if (instance.pool.TryGetValue(id, out free) && free.Count > 0)
        {
            go = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
            go.transform.position = position;
            go.transform.rotation = rotation;
        }
        else
        {
            go = Instantiate(instance.prefabs[id], position, rotation);
            // Only copies made here get an id, and returning any other object throws at ids[go].
            instance.ids[go] = id;
        }
        go.SetActive(active);
        return go;
    }

    public static void DestroyBufferObject(GameObject go)
    {
        go.SetActive(false);
        int id = instance.ids[go];
        if (!instance.pool.ContainsKey(id))
        {
            instance.pool[id] = new List<GameObject>();
        }
        // Returning the same copy twice files it once, so it is never handed out twice.
        if (!instance.pool[id].Contains(go))
        {
            instance.pool[id].Add(go);
        }
    }
}
