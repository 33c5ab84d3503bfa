using UnityEngine;

/// <summary>
/// The enemy's own steering: while the battle runs it drives toward the player on the ground.
/// </summary>
public class NPCAI : MonoBehaviour
{
    public float moveSpeed = 3f;
    public float stopDistance = 5f;

    void Update()
    {
        if (UIManager.gameState != UIManager.GameState.run || PlayerManager.playerTransform == null)
        {
            return;
        }
        Vector3 target = PlayerManager.playerTransform.position;
        target.y = transform.position.y;
        if (Vector3.Distance(target, transform.position) > stopDistance)
        {
            transform.LookAt(target);
            transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
        }
    }
}
