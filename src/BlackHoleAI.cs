/*
 * Pulls nearby scene NPCs into the black hole each frame: FindTarget takes them out of NPCManager
 * and disables their AI, RotateTarget turns and drags each one toward the centre, and Clear hands
 * swallowed ones to ObjectBuffer.DestroyBufferObject. Removals are collected in removeList so
 * targetList is not changed while RotateTarget iterates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlackHoleAI : BaseAI {

    List<GameObject> targetList = new List<GameObject>();
    List<GameObject> removeList = new List<GameObject>();

	float forceRange = 50f;
	
	
	void Update () 
	{
		FindTarget();
		RotateTarget();
		Clear();
	}

	void FindTarget()
	{
        List<GameObject> npcs = NPCManager.GetInSceneNpc();

        foreach (GameObject obj in npcs)
        {
            Vector3 objPos = obj.transform.position;
            // Flattening y makes the capture test horizontal only, so a height difference never
            // keeps an NPC out of range.
            objPos.y = transform.position.y;

            //是否已经为吸入目标
            if (targetList.IndexOf(obj) > -1)
            {
                continue;
            }

            if (Vector3.Distance(objPos, transform.position) <= forceRange)
            {
                //管理器中框中移除
                NPC npc = obj.GetComponent<NPC>();
                obj.GetComponent<NPCAI>().enabled = false;
                npc.enabled = false;
                NPCManager.RemoveSceneNpc(npc.index);

                //加入列表
                targetList.Add(obj);
            }
        }
	}

	void RotateTarget()
	{
		foreach(GameObject t in targetList)
		{
			if(!t.activeSelf)
				continue;
			
			Vector3 tPos = t.transform.position;
			Quaternion targetQuaternion  = Quaternion.LookRotation(transform.position - tPos);
			t.transform.rotation = Quaternion.Slerp(t.transform.rotation, targetQuaternion, Time.deltaTime * 4);
			t.transform.Rotate(Vector3.up, Time.deltaTime);

            float dis = Vector3.Distance(transform.position, tPos);
            // An NPC counts as swallowed once it is closer than MoveSpeed units, e.g. within 8
            // units when MoveSpeed is 8; it is hidden now and released in Clear.
            if (dis < Attribute.MoveSpeed)
            {
                t.SetActive(false);
                removeList.Add(t);
                continue;
            }

            t.transform.Translate(Vector3.forward * Time.deltaTime * Attribute.MoveSpeed);
        }
	}

	protected void Clear()
	{
        foreach (GameObject obj in removeList)
        {
            ObjectBuffer.DestroyBufferObject(obj);
            targetList.Remove(obj);
        }

        removeList.Clear();
	}

    protected override void OnHitMapBorder(string direction)
    {
    }
}
