using UnityEngine;

/// <summary>
/// What a controller asks of a motor: where to drive and where to face.
/// </summary>
public class MovementMotor : MonoBehaviour
{
    public Vector3 movementDirection;
    public Vector3 facingDirection;
}
