/*
 * Runs a helper that chases a random scene NPC and fires a beam at it every 1.5 seconds once
 * within 40 units horizontally. With no NPCs in the scene it falls back to SupportAI's idle and
 * patrol cycle around the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostAI : SupportAI
{
    XLine xLine;
    Transform shootPoint;
    float fireTime;
	
	void Start ()
	{
        shotRange = 40;
        shootPoint = transform.Find("drake/ShootPoint");
    }
	
    #region Update

    void Update()
    {
        if (TimeEnd)
        {
            OnTimeEnd();
            return;
        }
        UpdateRotate();
        FindTarget();
        UpdateState();
        Do();
    }

    void FindTarget()
    {
        if (LostTarget())
        {
            Target = null;

            List<GameObject> npcs = NPCManager.GetInSceneNpc();
            if (npcs.Count > 0)
            {
                // A new target is picked at random only when the current one is gone or inactive,
                // so the unit holds one target until it is lost.
                int i = Random.Range(0, npcs.Count);
                Target = npcs[i];
            }
        }
    }

    void UpdateState()
    {
        if (!LostTarget())
        {
            State = UnitState.Attack;
        }
        else
        {
            if (State == UnitState.Attack)
            {
                State = UnitState.Idle;
            }
        }
    }

    void Shoot()
    {
        if (Time.time >= fireTime)
        {
            fireTime = Time.time + 1.5f;
            targetPos = Target.transform.position;
            targetPos.y = transform.position.y;
            transform.LookAt(targetPos);

            // The beam object is taken from ObjectBuffer once, parented to the shoot point and
            // then reused by reactivating it on each shot.
            if (xLine == null)
            {
                GameObject obj = ObjectBuffer.InstantiateObject(44, shootPoint.position, Quaternion.identity, false);
                obj.transform.parent = shootPoint.transform;
                obj.transform.localScale = Vector3.one;
                xLine = obj.GetComponent<XLine>();
            }
            xLine.TargetPos = Target.transform.position;
            xLine.Damage = Attribute.Damage;
            xLine.gameObject.SetActive(true);
        }
    }
    #endregion

    protected override void Attack()
    {
        if (InShotRange())
        {
            StartMoving = false;
            Shoot();
        }
        else
        {
            // The heading is set once toward where the target is now; the unit travels to that
            // point and only re-aims after arriving, because OnMovement clears StartMoving there.
            if (!StartMoving)
            {
                targetPos = Target.transform.position;
                targetPos.y = transform.position.y;
                Quaternion targetQuaternion = Quaternion.LookRotation(targetPos - transform.position);
                targetRotate = Quaternion.Euler(0, targetQuaternion.eulerAngles.y, 0);
                StartMoving = true;
            }

            OnMovement();
        }
        
    }
}
