/*
 * Base behaviour for units: holds state, target and movement fields for subclasses, passes trigger
 * hits on objects tagged MapBorder to OnHitMapBorder with the border object's name, and drops the
 * target when disabled.
 */
using UnityEngine;

public abstract class BaseAI : MonoBehaviour
{
	public UnitState State = UnitState.Idle;

	protected string moveDir;
	protected Vector3 targetPos;
	protected Quaternion targetRotate;
	public GameObject Target;
	public bool StartAttack;
    public bool StartMoving;

	public UnitAttribute Attribute;

    #region Movement
    protected abstract void OnHitMapBorder(string direction);
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "MapBorder")
        {
            OnHitMapBorder(other.gameObject.name);
        }
    }
    
    #endregion

    private void OnDisable()
    {
        Target = null;
    }

	protected bool LostTarget()
	{
        return Target == null || !Target.activeSelf;
	}
}
