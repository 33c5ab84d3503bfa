/*
 * Runs a stationary flame turret: each frame it turns the turret toward targetRotate, keeps a
 * target within 33 units, switches between Attack and None, and in Attack shows the flame and
 * aims. Damage comes from a FireSteam component added to the flame object with the unit's Damage.
 * State is only ever set to Attack or None here, so Do never idles or patrols this unit.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireSteamAI : SupportAI
{
    GameObject fireEffect;
    GameObject turret;
    
	void Start () 
	{
        shotRange = 33;
        RotateSpeed = 4;
        State = UnitState.None;

        if (turret == null)
        {
            turret = transform.Find("Base/Turret").gameObject;
        }

        if (fireEffect == null)
        {
            fireEffect = transform.Find("Base/Turret/FireSteam").gameObject;
            fireEffect.AddComponent<FireSteam>();
            FireSteam fire = fireEffect.GetComponent<FireSteam>();
            fire.Damage = Attribute.Damage;
        }
	}
	
    #region Update

    /// <summary>
    /// Rotates the turret child rather than the unit body; only an exact quaternion match with
    /// targetRotate clears Rotating.
    /// </summary>
    void UpdateRotate()
    {
        if (targetRotate.Equals(turret.transform.rotation))
        {
            Rotating = false;
            return;
        }
        Rotating = true;
        turret.transform.rotation = Quaternion.Slerp(turret.transform.rotation, targetRotate, Time.deltaTime * RotateSpeed);
    }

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

            foreach (GameObject obj in npcs)
            {
                // Takes the first NPC in list order within range, using full 3D distance.
                if (Vector3.Distance(obj.transform.position, transform.position) <= shotRange)
                {
                    Target = obj;
                    break;
                }
            }
        }
    }

    void UpdateState()
    {
        if (!LostTarget())
        {
            State = UnitState.Attack;
            // Cancels a pending HideFire so a target found within a second of losing the last one
            // keeps the flame on.
            CancelInvoke();
        }
        else
        {
            if (State == UnitState.Attack)
            {
                State = UnitState.None;
                Invoke("HideFire", 1.0f);
            }
        }
    }

    void HideFire()
    {
        if (State == UnitState.None)
        {
            fireEffect.SetActive(false);
        }
    }
    #endregion

    protected override void Attack()
    {
        if (!fireEffect.activeSelf)
        {
            fireEffect.SetActive(true);
        }

        Quaternion targetRotation = Quaternion.LookRotation(Target.transform.position - turret.transform.position);
        targetRotate = Quaternion.Euler(0, targetRotation.eulerAngles.y, 0);
    }
}
