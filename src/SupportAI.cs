/*
 * Base for timed support units, driven by a small state machine: Do dispatches Idle, Patrol or
 * Attack, Idle waits 0.2 seconds before Patrol, and Patrol walks to a random point near the player
 * and returns to Idle on arrival. Movement goes forward along the unit's facing while UpdateRotate
 * turns it toward targetRotate. FireSteamAI and GhostAI call OnTimeEnd instead of their normal
 * behaviour once TimeEnd is set.
 */
using UnityEngine;

public abstract class SupportAI : BaseAI
{
    protected float idleTime = 0.2f;
    protected float shotRange = 20;

    protected int RotateSpeed = 2;
    protected bool Rotating;

    protected float endTime;
    public bool TimeEnd;
    protected GameObject portal;
    Vector3 playerLastPos;

    #region Base

    protected abstract void Attack();

    protected void UpdateRotate()
    {
        if (targetRotate.Equals(transform.rotation))
        {
            Rotating = false;
            return;
        }
        Rotating = true;
        // Eases toward targetRotate, covering RotateSpeed times deltaTime of the remaining angle
        // each frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotate, Time.deltaTime * RotateSpeed);
    }

    protected void OnMovement()
    {
        if (StartMoving)
        {
            float dis = Vector3.Distance(transform.position, targetPos);

            // The arrival threshold equals MoveSpeed, e.g. MoveSpeed 10 stops within 10 units; the
            // unit moves along its facing, so reaching targetPos relies on UpdateRotate having
            // turned it.
            if (dis < Attribute.MoveSpeed)
            {
                playerLastPos = PlayerManager.playerTransform.position;
                StartMoving = false;
                if (State == UnitState.Patrol)
                {
                    State = UnitState.Idle;
                }
                return;
            }

            transform.Translate(Vector3.forward * Time.deltaTime * Attribute.MoveSpeed);

        }
    }

    protected void Idle()
    {
        if (State == UnitState.Idle)
        {
            idleTime -= Time.deltaTime;
            if (idleTime <= 0)
            {
                idleTime = 0.2f;
                State = UnitState.Patrol;
            }
        }
        else
        {
            idleTime = 0.2f;
        }
    }

    protected void Patrol()
    {
        if (PlayerManager.playerHP == 0 || PlayerManager.playerTransform == null)
        {
            return;
        }
        if (!StartMoving)
        {
            targetPos = PlayerManager.playerTransform.position;
            targetPos.y = transform.position.y;
            // Integer Random.Range picks offsets from -20 to 19, so with the player at x 100 the
            // point lies between x 80 and 119.
            targetPos.x += Random.Range(-20, 20);
            targetPos.z += Random.Range(-20, 20);
            Quaternion targetQuaternion = Quaternion.LookRotation(targetPos - transform.position);
            targetRotate = Quaternion.Euler(0, targetQuaternion.eulerAngles.y, 0);
            StartMoving = true;
        }

        OnMovement();
    }

    protected void Do()
    {
        // States without a case here, such as None, do nothing.
        switch (State)
        {
            case UnitState.Idle:
                Idle();
                break;
            case UnitState.Patrol:
                Patrol();
                break;
            case UnitState.Attack:
                Attack();
                break;
        }
    }
    #endregion

    protected bool InShotRange()
    {
        if (Target == null)
        {
            return false;
        }
        Vector3 targetPos = Target.transform.position;
        targetPos.y = transform.position.y;
        float dis = Vector3.Distance(targetPos, transform.position);

        return dis <= shotRange;
    }

    #region Movement
    void TurnAround()
    {

    }

    protected override void OnHitMapBorder(string direction)
    {
    }
    #endregion

    #region Time
    protected void OnTimeEnd()
    {
        if (portal == null)
        {
            portal = ObjectBuffer.InstantiateObject(46, transform.position, Quaternion.identity, true);
        }

        // The portal is spawned on the first call and, once about 0.8 seconds have accumulated,
        // both it and this unit are released through ObjectBuffer.
        if (endTime >= 0.8f)
        {
            ObjectBuffer.DestroyBufferObject(portal);
            ObjectBuffer.DestroyBufferObject(gameObject);
        }

        endTime += Time.deltaTime;
    }
    #endregion 
}
