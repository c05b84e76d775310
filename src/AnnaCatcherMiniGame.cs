using UnityEngine;

/// <summary>
/// The catcher level (GameState.AnnaCatcher).
/// </summary>
public class AnnaCatcherMiniGame : BaseMenu
{
    static AnnaCatcherMiniGame instance;
    public GameObject playArea;

    public static AnnaCatcherMiniGame Instance { get { return instance == null ? instance = FindObjectOfType<AnnaCatcherMiniGame>() : instance; } }

    /// <summary>
    /// Called when the start pop-up closes: shows the catcher game's play area.
    /// </summary>
    public void GameStartAnna()
    {
        playArea.SetActive(true);
    }
}
