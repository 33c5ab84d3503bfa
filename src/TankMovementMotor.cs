/*
 * Drives the tank's Rigidbody toward the velocity set by movementDirection and turns the armour
 * toward the facing direction. When the game is not running it stops any spin and does nothing
 * else. Target speed is the player's moveSpeed, multiplied by the "Speed" money prop's ratio while
 * UIManager.speedProp is above zero.
 */
using UnityEngine;

public class TankMovementMotor : MovementMotor
{
    public float walkingSnappyness = 50f;
    public float turningSmoothing = 0.3f;
    public Transform weapons;
    public Transform armors;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void FixedUpdate()
    {
        if (UIManager.gameState != UIManager.GameState.run)
        {
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            return;
        }
        // With moveSpeed 6, a full stick and a prop ratio of 1.5, the target speed is 9.
        var vecspeed = UIManager.speedProp > 0 ? movementDirection * UserData.Instance.player_attribute.moveSpeed * MoneyPropConfig.Instance.getMoneyPropByPropName("Speed").ratio : movementDirection * UserData.Instance.player_attribute.moveSpeed;
        //幅度力控制
        //若我指定让他的速度达到5，则，如果现在的速度是8,那么需要让它减慢。减慢的值是3.
        //如果现在的速度是1，我的目标速度是5，那么设置的力需要增加，增加的值是4
        var velocityChange = vecspeed - GetComponent<Rigidbody>().velocity;
        // With gravity on, vertical velocity is left to gravity so the force never fights falling.
        if (GetComponent<Rigidbody>().useGravity)
        {
            velocityChange.y = 0;
        }
        // The gap is scaled by walkingSnappyness as an acceleration: a gap of 3 at 50 gives 150
        // per second squared.
        GetComponent<Rigidbody>().AddForce(velocityChange * walkingSnappyness, ForceMode.Acceleration);

        var targetDir = facingDirection;
        if (targetDir == Vector3.zero)
        {
            targetDir = movementDirection;
        }
        // NPCManager.stopSentRay is false while the tank has no direction and true while it turns.
        if (targetDir == Vector3.zero)
        {
            NPCManager.stopSentRay = false;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
        else
        {
            NPCManager.stopSentRay = true;
            // Only the armour turns; it moves a fraction of Time.deltaTime * 3 of the way toward
            // the target each step.
            armors.rotation = Quaternion.Slerp(armors.rotation, Quaternion.LookRotation(targetDir),
                                               Time.deltaTime * 3);
        }
    }

    /// <summary>
    /// Signed angle between two directions after projecting both onto the plane normal to axis;
    /// negative when their cross product points against axis.
    /// </summary>
    private static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        dirA = dirA - Vector3.Project(dirA, axis);
        dirB = dirB - Vector3.Project(dirB, axis);
        var angle = Vector3.Angle(dirA, dirB);
        return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
    }
}
