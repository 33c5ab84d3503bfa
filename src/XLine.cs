using UnityEngine;

/// <summary>
/// The drone's laser: each time it is shown it hurts the enemy standing at TargetPos, then hides
/// again well before the next shot.
/// </summary>
public class XLine : MonoBehaviour
{
    public Vector3 TargetPos;
    public float Damage;
    float shownTime;

    void OnEnable()
    {
        shownTime = 0;
        foreach (GameObject obj in NPCManager.GetInSceneNpc())
        {
            if (Vector3.Distance(obj.transform.position, TargetPos) < 1f)
            {
                obj.GetComponent<NPC>().ApplyPlayDamage((int)Damage);
                break;
            }
        }
    }

    void Update()
    {
        shownTime += Time.deltaTime;
        if (shownTime >= 0.2f)
        {
            gameObject.SetActive(false);
        }
    }
}
