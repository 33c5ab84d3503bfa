/*
 * Holds the player's state in statics the other scripts share. Awake publishes the tank's
 * transform, and Start resets health and state, then sets the game running.
 */
using UnityEngine;

/// <summary>
/// Sits on the player's tank; its start starts the battle.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public enum PlayerState
    {
        Normal,
        Resurrection,
    }

    public const int maxHP = 100;

    public static Transform playerTransform;
    public static int playerHP = maxHP;
    public static int currentTank;
    public static PlayerState playerState;
    public static int score;

    void Awake()
    {
        playerTransform = transform;
    }

    void Start()
    {
        playerHP = maxHP;
        playerState = PlayerState.Normal;
        // NPCAI moves enemies only while the game state is run.
        UIManager.gameState = UIManager.GameState.run;
    }

    public static void AddScore(int value)
    {
        score += value;
    }
}
