/*
 * Deals damage over time to enemies inside its trigger: entering Enemy colliders add their NPC
 * index to hitList, exits remove it, and Update hits each listed NPC that NPCManager still
 * returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireSteam : MonoBehaviour {

    public float Damage;

    float time;
    List<int> hitList = new List<int>();


    void Update()
    {
        // Ticks every 0.1 seconds; Damage is truncated to int, so 7.9 gives 7 per tick, about 70
        // per second.
        if (time >= 0.1f)
        {
            time = 0;
            foreach (int index in hitList)
            {
                NPC npc = NPCManager.GetNpc(index);
                if (npc == null)
                {
                    continue;
                }
                npc.ApplyPlayDamage((int)Damage);
            }
        }

        time += Time.deltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            NPC npc = other.gameObject.GetComponent<NPC>();
            int index = npc.index;

            // Keeps each NPC index in the list once, even if it enters again before exiting.
            if (hitList.IndexOf(index) == -1)
            {
                hitList.Add(index);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Enemy")
        {
            NPC npc = other.gameObject.GetComponent<NPC>();
            int index = npc.index;

            if (hitList.IndexOf(index) > -1)
            {
                hitList.Remove(index);
            }
        }
    }

    void OnDisable()
    {
        time = 0;
        hitList.Clear();
    }
}
