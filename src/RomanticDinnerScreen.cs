/*
 * Romantic dinner screen: on Start it hides its lock button when GameStats.DinnerItemLocked is
 * exactly "False", and Instance caches the first active copy found in the scene.
 */
using UnityEngine;

/// <summary>
/// The romantic dinner level (GameState.RomanticDinner).
/// </summary>
public class RomanticDinnerScreen : BaseMenu
{
    static RomanticDinnerScreen instance;
    public GameObject lockButton;

    public static RomanticDinnerScreen Instance { get { return instance == null ? instance = FindObjectOfType<RomanticDinnerScreen>() : instance; } }

    void Start()
    {
        HideLockWhenUnlocked(lockButton, GameManager.Instance.gameStats.DinnerItemLocked);
    }
}
