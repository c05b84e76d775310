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
        if (GameManager.Instance.gameStats.DinnerItemLocked == "False") lockButton.SetActive(false);
    }
}
